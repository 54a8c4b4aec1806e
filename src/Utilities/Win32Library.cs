/*
 * Declares the user32 window functions and the structure and callback type that they marshal.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace FollowerCore.Utilities
{
    /// <summary>
    /// The user32.dll window functions that AppSettings calls. Off Windows, stubs/user32.c
    /// stands in for them as libuser32.so.
    /// </summary>
    public static class Win32Library
    {
        #region STRUCTURES
        /// <summary>
        /// Sequential layout passes the four ints in the order declared, which is the order
        /// GetWindowRect fills them.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Rect
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        /// <summary>
        /// Called once for each window of the thread; returning false stops the enumeration early.
        /// </summary>
        public delegate bool EnumThreadDelegate(IntPtr hWnd, IntPtr lParam);
        #endregion

        #region USER32
        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, ref Rect lpRect);

        /// <summary>
        /// CharSet.Auto marshals the strings as Unicode and picks the wide entry point on Windows.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("user32.dll")]
        public static extern bool EnumThreadWindows(int dwThreadId, EnumThreadDelegate lpfn, IntPtr lParam);

        /// <summary>
        /// With a StringBuilder as lParam, a message that writes text can fill that buffer.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, int wParam, StringBuilder lParam);

        /// <summary>
        /// Writes at most nMaxCount characters, including the terminator, and returns the length
        /// copied.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);
        #endregion
    }
}
