/*
 * Stand-in for user32.dll, the Windows window manager, on machines that have none. It holds only
 * the functions that FollowerCore's Win32Library declares, and answers from a list of windows in
 * the text file named by the environment variable USER32_WINDOWS, read at each call, one window a
 * line:
 *
 *     HANDLE PARENT THREAD LEFT TOP RIGHT BOTTOM CLASS TITLE
 *
 * Numbers are decimal, PARENT is 0 for a top-level window, and TITLE is the rest of the line (it
 * may hold spaces or be empty). No variable or no file means no windows.
 * Built as libuser32.so: gcc -shared -fPIC -o libuser32.so user32.c
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define WM_GETTEXT 0x000D

typedef struct
{
    intptr_t handle;
    intptr_t parent;
    long thread;
    int left, top, right, bottom;
    char className[256];
    char title[1024];
} Window;

typedef int (*EnumThreadWndProc)(intptr_t hWnd, intptr_t lParam);

static FILE *OpenWindows(void)
{
    const char *path = getenv("USER32_WINDOWS");
    return path == NULL ? NULL : fopen(path, "r");
}

/* Reads the next well-formed line of the list into window; answers 0 at the end. */
static int NextWindow(FILE *windows, Window *window)
{
    char line[1400];
    while (windows != NULL && fgets(line, sizeof line, windows) != NULL)
    {
        long handle, parent;
        int titleStart;
        line[strcspn(line, "\r\n")] = '\0';
        titleStart = (int)strlen(line);
        if (sscanf(line, "%ld %ld %ld %d %d %d %d %255s %n", &handle, &parent, &window->thread,
                   &window->left, &window->top, &window->right, &window->bottom,
                   window->className, &titleStart) < 8)
            continue;
        window->handle = (intptr_t)handle;
        window->parent = (intptr_t)parent;
        snprintf(window->title, sizeof window->title, "%s", line + titleStart);
        return 1;
    }
    return 0;
}

static int FindWindowByHandle(intptr_t hWnd, Window *window)
{
    FILE *windows = OpenWindows();
    int found = 0;
    while (!found && NextWindow(windows, window))
        found = window->handle == hWnd;
    if (windows != NULL)
        fclose(windows);
    return found;
}

/* Copies text into a buffer of size characters, cut to fit; gives the length copied. */
static int CopyText(char *buffer, int size, const char *text)
{
    if (buffer == NULL || size <= 0)
        return 0;
    snprintf(buffer, (size_t)size, "%s", text);
    return (int)strlen(buffer);
}

int GetWindowRect(intptr_t hWnd, int *rect)
{
    Window window;
    if (!FindWindowByHandle(hWnd, &window))
        return 0;
    rect[0] = window.left;
    rect[1] = window.top;
    rect[2] = window.right;
    rect[3] = window.bottom;
    return 1;
}

intptr_t FindWindowEx(intptr_t hwndParent, intptr_t hwndChildAfter, const char *className, const char *title)
{
    FILE *windows = OpenWindows();
    Window window;
    intptr_t found = 0;
    int pastChildAfter = hwndChildAfter == 0;
    while (found == 0 && NextWindow(windows, &window))
    {
        if (window.parent != hwndParent)
            continue;
        if (!pastChildAfter)
            pastChildAfter = window.handle == hwndChildAfter;
        else if ((className == NULL || strcmp(className, window.className) == 0) &&
                 (title == NULL || strcmp(title, window.title) == 0))
            found = window.handle;
    }
    if (windows != NULL)
        fclose(windows);
    return found;
}

int EnumThreadWindows(int threadId, EnumThreadWndProc callback, intptr_t lParam)
{
    FILE *windows = OpenWindows();
    Window window;
    int goOn = 1;
    while (goOn && NextWindow(windows, &window))
        if (window.parent == 0 && window.thread == threadId)
            goOn = callback(window.handle, lParam);
    if (windows != NULL)
        fclose(windows);
    return goOn;
}

intptr_t SendMessage(intptr_t hWnd, unsigned int msg, int wParam, char *lParam)
{
    Window window;
    if (msg != WM_GETTEXT || !FindWindowByHandle(hWnd, &window))
        return 0;
    return CopyText(lParam, wParam, window.title);
}

int GetClassName(intptr_t hWnd, char *className, int maxCount)
{
    Window window;
    if (!FindWindowByHandle(hWnd, &window))
        return 0;
    return CopyText(className, maxCount, window.className);
}
