/*
 * Describes one followed application and sorts it into a category. Setting AppName stores the
 * lower-cased name in OriginalAppName and picks the process name used for searches. Follower is
 * then found by matching OriginalAppName against each enum member's Description through
 * GlobalDefinitions.GetDescription. The Is* flags, Follower, AppType, AppProcess and AppHandle are
 * each computed on first read and cached in private fields, so AppName must be set before any of
 * them is read, and a later AppName change does not reset those caches. GlobalDefinitions holds
 * the shared enums, the sync registry names and the description lookup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using FollowerCore.Utilities;

namespace FollowerCore
{
    public class AppSettings
    {
        #region ENUMERATIONS
        /// <summary>
        /// Each member's Description is the lower-case process name compared with OriginalAppName;
        /// member names differ from their descriptions only where the description holds dots, e.g.
        /// videoui for video.ui.
        /// </summary>
        public enum FollowerApp
        {
            // This is the first release supported List of Browsers and VoIP Apps:
            [Description("chrome")]
            chrome,
            [Description("opera")]
            opera,
            [Description("iexplore")]
            iexplore,
            [Description("firefox")]
            firefox,
            [Description("microsoftedgecp")]
            microsoftedgecp,
            [Description("skype")]
            skype,
            [Description("lync")]
            lync,
            [Description("skypehost")]
            skypehost,
            [Description("skypeapp")]
            skypeapp,
            [Description("skype4life")]
            skype4life,
            [Description("googletalkplugin")]
            googletalkplugin,
            [Description("wechat")]
            wechat,
            [Description("micromsg")]
            micromsg,
            [Description("g2mcomm")]
            g2mcomm,

            // Recording apps
            [Description("coolpro2")]
            coolpro2,
            [Description("audacity")]
            audacity,

            /// <summary>
            /// soundrec is classified as recording by IsRecording, the members from wmplayer
            /// through potplayermini64 as players by IsPlayer, and minesweeper is the only game.
            /// </summary>
            [Description("soundrec")]
            soundrec,
            [Description("wmplayer")]
            wmplayer,
            [Description("vlc")]
            vlc,
            [Description("ehshell")]
            ehshell,
            [Description("wwahost")]
            wwahost,
            [Description("video.ui")]
            videoui,
            [Description("music.ui")]
            musicui,
            [Description("powerdvd")]
            powerdvd,
            [Description("windows.media.backgroundplayback")]
            windowsmediabackgroundplayback,
            [Description("potplayermini32")]
            potplayermini32,
            [Description("potplayermini64")]
            potplayermini64,
            [Description("minesweeper")]
            minesweeper
        }
        public enum BrandingStyle
        {
            Style1,
            Style2
        }
        #endregion

        #region FIELDS
        /// <summary>
        /// IntPtr.Zero means no handle found yet, so a lookup that ends with zero is tried again on
        /// the next read; AppHandle reads .Value, so this field must never become null.
        /// </summary>
        private IntPtr? _appHandle = IntPtr.Zero;
        private BrandingStyle _branding;
        private string _appName = string.Empty; // Must match the application .exe
        private int _appHeight = 20;            // Default application height

        /// <summary>
        /// Each nullable flag here stays null until its property is first read, then holds the
        /// cached result of comparing Follower's description with a fixed set of members.
        /// </summary>
        private bool? _isBrowser;               // Browser applications
        private bool? _isVoIP;                  // VoIP applications
        private bool? _isVoIPSeparateApp;       // VoIP applications with a separate call window
        private bool? _isRecording;             // Recording applications
        private bool? _isGame;                  // Game applications
        private bool? _isPlayer;                // Player applications
        /// <summary>
        /// Null until Follower is first read; afterwards the resolved member is reused even if
        /// OriginalAppName changes.
        /// </summary>
        private FollowerApp? _follower;
        /// <summary>
        /// Cached by AppProcess; stays null while no process named AppName exists, so the search
        /// repeats on each read.
        /// </summary>
        private Process _appProcess;
        /// <summary>
        /// None doubles as the not-yet-computed marker, so an app matching no category stays None
        /// and is reclassified and logged on every AppType read.
        /// </summary>
        private GlobalDefinitions.AppTypes _appType;

        public static bool IsSlice;

        // No need for a top adjust property; all top adjusts should be done within each application's code
        // A quick fix for now because Go to Meeting still has a 4-pixel border issue
        public bool IsTopAdjust;
        #endregion

        #region PROPERTIES
        public BrandingStyle Branding
        {
            get { return _branding; }
            set { _branding = value; }
        }

        // Use any variables that are used to set the value
        public bool IsBrowser
        {
            // Compares descriptions, which are distinct per member, so this is equivalent to
            // comparing Follower with the five browser members; Follower must already reflect the
            // intended AppName when this is first read.
            get
            {
                if (!_isBrowser.HasValue)
                    _isBrowser =
                        GlobalDefinitions.GetDescription(Follower) == GlobalDefinitions.GetDescription(FollowerApp.chrome) ||
                        GlobalDefinitions.GetDescription(Follower) == GlobalDefinitions.GetDescription(FollowerApp.opera) ||
                        GlobalDefinitions.GetDescription(Follower) == GlobalDefinitions.GetDescription(FollowerApp.iexplore) ||
                        GlobalDefinitions.GetDescription(Follower) == GlobalDefinitions.GetDescription(FollowerApp.firefox) ||
                        GlobalDefinitions.GetDescription(Follower) == GlobalDefinitions.GetDescription(FollowerApp.microsoftedgecp);
                return _isBrowser.Value;
            }
        }

        /// <summary>
        /// Unlike the other flags this one can be set, which replaces the computed value;
        /// IsVoIPSeparateApp, AppType and AppHandle all read IsVoIP, so setting it before their
        /// first read changes their results.
        /// </summary>
        public bool IsVoIP
        {
            get
            {
                if (!_isVoIP.HasValue)
                    _isVoIP =
                        GlobalDefinitions.GetDescription(Follower) == GlobalDefinitions.GetDescription(FollowerApp.skype) ||
                        GlobalDefinitions.GetDescription(Follower) == GlobalDefinitions.GetDescription(FollowerApp.lync) ||
                        GlobalDefinitions.GetDescription(Follower) == GlobalDefinitions.GetDescription(FollowerApp.skypehost) ||
                        GlobalDefinitions.GetDescription(Follower) == GlobalDefinitions.GetDescription(FollowerApp.skype4life) ||
                        GlobalDefinitions.GetDescription(Follower) == GlobalDefinitions.GetDescription(FollowerApp.skypeapp) ||
                        GlobalDefinitions.GetDescription(Follower) == GlobalDefinitions.GetDescription(FollowerApp.googletalkplugin) ||
                        GlobalDefinitions.GetDescription(Follower) == GlobalDefinitions.GetDescription(FollowerApp.wechat) ||
                        GlobalDefinitions.GetDescription(Follower) == GlobalDefinitions.GetDescription(FollowerApp.g2mcomm);
                return _isVoIP.Value;
            }
            set
            {
                _isVoIP = value;
            }
        }

        /// <summary>
        /// Every member listed here also appears in IsVoIP's list, so the IsVoIP test changes the
        /// result only when IsVoIP has been set to false explicitly.
        /// </summary>
        public bool IsVoIPSeparateApp
        {
            get
            {
                if (!_isVoIPSeparateApp.HasValue)
                    _isVoIPSeparateApp =
                        IsVoIP && (GlobalDefinitions.GetDescription(Follower) == GlobalDefinitions.GetDescription(FollowerApp.skype) ||
                        GlobalDefinitions.GetDescription(Follower) == GlobalDefinitions.GetDescription(FollowerApp.skypehost) ||
                        GlobalDefinitions.GetDescription(Follower) == GlobalDefinitions.GetDescription(FollowerApp.skype4life) ||
                        GlobalDefinitions.GetDescription(Follower) == GlobalDefinitions.GetDescription(FollowerApp.wechat) ||
                        GlobalDefinitions.GetDescription(Follower) == GlobalDefinitions.GetDescription(FollowerApp.g2mcomm));
                return _isVoIPSeparateApp.Value;
            }
        }

        /// <summary>
        /// True for the three recording members; cached after the first read like the other flags.
        /// </summary>
        public bool IsRecording
        {
            get
            {
                if (!_isRecording.HasValue)
                    _isRecording =
                        GlobalDefinitions.GetDescription(Follower) == GlobalDefinitions.GetDescription(FollowerApp.coolpro2) ||
                        GlobalDefinitions.GetDescription(Follower) == GlobalDefinitions.GetDescription(FollowerApp.audacity) ||
                        GlobalDefinitions.GetDescription(Follower) == GlobalDefinitions.GetDescription(FollowerApp.soundrec);
                return _isRecording.Value;
            }
        }

        /// <summary>
        /// A single comparison, cached on first read.
        /// </summary>
        public bool IsGame
        {
            get
            {
                if (!_isGame.HasValue)
                    _isGame =
                        GlobalDefinitions.GetDescription(Follower) == GlobalDefinitions.GetDescription(FollowerApp.minesweeper);
                return _isGame.Value;
            }
        }

        /// <summary>
        /// True for the ten player members; cached on first read.
        /// </summary>
        public bool IsPlayer
        {
            get
            {
                if (!_isPlayer.HasValue)
                    _isPlayer =
                        GlobalDefinitions.GetDescription(Follower) == GlobalDefinitions.GetDescription(FollowerApp.wmplayer) ||
                        GlobalDefinitions.GetDescription(Follower) == GlobalDefinitions.GetDescription(FollowerApp.vlc) ||
                        GlobalDefinitions.GetDescription(Follower) == GlobalDefinitions.GetDescription(FollowerApp.ehshell) ||
                        GlobalDefinitions.GetDescription(Follower) == GlobalDefinitions.GetDescription(FollowerApp.wwahost) ||
                        GlobalDefinitions.GetDescription(Follower) == GlobalDefinitions.GetDescription(FollowerApp.videoui) ||
                        GlobalDefinitions.GetDescription(Follower) == GlobalDefinitions.GetDescription(FollowerApp.musicui) ||
                        GlobalDefinitions.GetDescription(Follower) == GlobalDefinitions.GetDescription(FollowerApp.powerdvd) ||
                        GlobalDefinitions.GetDescription(Follower) == GlobalDefinitions.GetDescription(FollowerApp.windowsmediabackgroundplayback) ||
                        GlobalDefinitions.GetDescription(Follower) == GlobalDefinitions.GetDescription(FollowerApp.potplayermini32) ||
                        GlobalDefinitions.GetDescription(Follower) == GlobalDefinitions.GetDescription(FollowerApp.potplayermini64);
                       
                return _isPlayer.Value;
            }
        }

        /// <summary>
        /// Scans every enum member for one whose Description equals the lower-cased OriginalAppName
        /// and caches the match.
        /// </summary>
        public FollowerApp Follower
        {
            get
            {
                if (!_follower.HasValue)
                {
                    FollowerApp[] Folls = (FollowerApp[])Enum.GetValues(typeof(FollowerApp));
                    _follower = Folls.Where(value => (GlobalDefinitions.GetDescription(value) == OriginalAppName.ToLower())).FirstOrDefault();
                }
                return _follower.Value;
            }
        }

        /// <summary>
        /// Searches by AppName, the mapped host name, not OriginalAppName. Each process is tried in
        /// turn and the first whose main window rectangle has a nonzero Right edge is kept; if none
        /// qualifies, the last process examined stays cached.
        /// </summary>
        public Process AppProcess
        {
            get
            {
                if (_appProcess == null)
                {
                    Process[] Procs = Process.GetProcessesByName(AppName);

                    // Must look for a process with a proper rectangle
                    Win32Library.Rect rectangle = new Win32Library.Rect();
                    // _appProcess is assigned before the check, so the loop ending without a break
                    // leaves the final process in place.
                    foreach (var Proc in Procs)
                    {
                        _appProcess = Proc;
                        // Get window size of the main app
                        Win32Library.GetWindowRect(Proc.MainWindowHandle, ref rectangle);

                        if (rectangle.Right != 0) // Has found the main app
                            break;
                    }
                }
                return _appProcess;
            }
        }

        /// <summary>
        /// Searches only while the cached handle is IntPtr.Zero. Non-VoIP apps use the AppProcess
        /// main window. VoIP apps take the Id of the first process named AppName and apply a rule
        /// per Follower over that process's thread windows. If an exception occurs, e.g. no running
        /// process so FirstOrDefault yields null, it is logged, and the code falls back to the
        /// AppProcess main window, as it also does when no enumerated window matches.
        /// </summary>
        public IntPtr AppHandle
        {
            get
            {
                if (_appHandle.Value == IntPtr.Zero)
                    if (!IsVoIP)
                    {
                        _appHandle = AppProcess?.MainWindowHandle ?? IntPtr.Zero;
                    }
                    else
                    {
                        try
                        {
                            // Using LINQ to get the Process
                            processId = Process.GetProcessesByName(AppName).FirstOrDefault().Id;

                            // FindWindowEx with a zero parent searches top-level windows on the
                            // desktop, not only this process. The chain is tSkMainForm, then
                            // TConversationForm, then TLiveConversationPanel with at least one
                            // child window. When the chain exists, the outer main form is
                            // returned.
                            if (Follower == FollowerApp.skype)
                            {
                                IntPtr hwnd_p = Win32Library.FindWindowEx(IntPtr.Zero, IntPtr.Zero, "tSkMainForm", null);
                                if (!hwnd_p.Equals(IntPtr.Zero))
                                {
                                    IntPtr cntl_p = Win32Library.FindWindowEx(hwnd_p, IntPtr.Zero, "TConversationForm", null);
                                    if (!cntl_p.Equals(IntPtr.Zero))
                                    {
                                        IntPtr ctrl_cl = Win32Library.FindWindowEx(cntl_p, IntPtr.Zero, "TLiveConversationPanel", null);
                                        if (!ctrl_cl.Equals(IntPtr.Zero) && Win32Library.FindWindowEx(ctrl_cl, IntPtr.Zero, null, null) != IntPtr.Zero)
                                        {
                                            _appHandle = hwnd_p;
                                            return _appHandle.Value;
                                        }
                                    }
                                }
                            }

                            // Windows are visited in thread enumeration order, and the first one
                            // that meets the Follower's rule wins; for a Follower without its own
                            // rule, the first enumerated window ends the search by returning the
                            // process main window.
                            foreach (IntPtr handle in EnumerateProcessWindowHandles(processId))
                            {
                                if (Follower == FollowerApp.skype)
                                {
                                    // Ignore empty handle
                                    string strWindowText = GetWindowText(handle);
                                    // Skips windows with empty text or one of these title
                                    // prefixes; the text comes from the shared GetWindowText
                                    // buffer.
                                    if (strWindowText.Equals("") || strWindowText.StartsWith("Skype") ||
                                        strWindowText.StartsWith("Call") || strWindowText.StartsWith("TConversationForm") ||
                                        strWindowText.StartsWith("LiveConversationWindow") || strWindowText.StartsWith("End call")
                                    ) continue;
                                    // This top-level search does not depend on the current handle,
                                    // so it yields the same form on every iteration. The current
                                    // handle is accepted only when that form holds a
                                    // TLiveConversationPanel with a TLiveConversation child.
                                    IntPtr hwnd_p = Win32Library.FindWindowEx(IntPtr.Zero, IntPtr.Zero, "TConversationForm", null);
                                    if (hwnd_p.Equals(IntPtr.Zero)) continue;
                                    IntPtr hwnd_class_p = Win32Library.FindWindowEx(hwnd_p, IntPtr.Zero, "TLiveConversationPanel", null);
                                    if (!hwnd_class_p.Equals(IntPtr.Zero) &&
                                        Win32Library.FindWindowEx(hwnd_class_p, IntPtr.Zero, "TLiveConversation", null) != IntPtr.Zero)
                                    {
                                        _appHandle = handle;
                                        return _appHandle.Value;
                                    }
                                }
                                else if (Follower == FollowerApp.skypehost || Follower == FollowerApp.skypeapp || Follower == FollowerApp.skype4life)
                                {
                                    // Accepts the first thread window whose text begins with the
                                    // checked prefix.
                                    if (!GetWindowText(handle).StartsWith("Skype")) continue;
                                    else
                                    {
                                        _appHandle = handle;
                                        return _appHandle.Value;
                                    }
                                }
                                else if (Follower == FollowerApp.lync)
                                {

                                    // Reads the window class name into a 1000-character buffer;
                                    // only an exact match with the conversation window class is
                                    // accepted.
                                    StringBuilder ClassName = new StringBuilder(1000);
                                    Win32Library.GetClassName(handle, ClassName, 1000);
                                    if (ClassName.ToString() != "LyncConversationWindowClass") continue;
                                    else
                                    {
                                        _appHandle = handle;
                                        return _appHandle.Value;
                                    }
                                }
                                else
                                {
                                    // AppProcess is chosen by its window rectangle and may be a
                                    // different process from the one whose Id drove the
                                    // enumeration.
                                    _appHandle = AppProcess.MainWindowHandle;
                                    return _appHandle.Value;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            FollowerLog.Log("FollowerCore.AppHandle", Severity.FATALERROR, ex);
                        }
                        // Reached after a caught exception or when no enumerated window matched; a
                        // zero result here leaves the search to be repeated on the next read.
                        _appHandle = AppProcess?.MainWindowHandle ?? IntPtr.Zero;
                    }
                return _appHandle.Value;
            }
        }
        #region MULTIPLE WINDOWS
        // https://stackoverflow.com/questions/10169048/finding-a-process-main-window-when-it-doesnt-have-one
        static IEnumerable<IntPtr> EnumerateProcessWindowHandles(int processId)
        {
            // Gathers the non-child windows of each thread of the process into one list, thread by
            // thread. The callback always returns true so enumeration covers all of a thread's
            // windows. GetProcessById throws if the process is no longer running, which
            // AppHandle's catch absorbs.
            List<IntPtr> handles = new List<IntPtr>();
            foreach (ProcessThread thread in Process.GetProcessById(processId).Threads)
                Win32Library.EnumThreadWindows(thread.Id,
                    (hWnd, lParam) => { handles.Add(hWnd); return true; }, IntPtr.Zero);
            return handles;
        }

        // Look for specific window text
        StringBuilder message = new StringBuilder(1000);
        /// <summary>
        /// Sends WM_GETTEXT into the instance-wide message builder and returns its contents, so
        /// every call overwrites the same buffer. If sending throws, the error is logged and the
        /// builder's previous contents are returned.
        /// </summary>
        string GetWindowText(IntPtr handle)
        {
            try
            {
                // Windows messages are defined in http://msdn.microsoft.com/en-us/library/windows/desktop/ms632646.aspx.

                // WM_GETTEXT copies the text that corresponds to a window into a buffer provided by the caller.
                // To send this message, call the SendMessage(Ptr) function. - http://msdn.microsoft.com/en-us/library/windows/desktop/ms632627.aspx

                const uint WM_GETTEXT = 0xD;
                // Matches the 1000-character capacity of the message builder, so the copied text
                // fits the buffer.
                const int MessageSize = 1000;
                Win32Library.SendMessage(handle, WM_GETTEXT, MessageSize, message);
            }
            catch (Exception ex)
            {
                FollowerLog.Log("FollowerCore.GetWindowText", Severity.FATALERROR, ex);
            }

            return message.ToString();
        }

        #endregion
        #endregion

        #region METHODS
        /// <summary>
        /// Tries the categories in priority order VoIP, Player, Browser, Recording, Game, and the
        /// first true flag wins. Example: Follower vlc gives IsVoIP false and IsPlayer true, so
        /// AppType becomes Player and is logged once.
        /// </summary>
        public GlobalDefinitions.AppTypes AppType
        {
            get
            {
                if (_appType == GlobalDefinitions.AppTypes.None)
                {
                    if (IsVoIP)
                        _appType = GlobalDefinitions.AppTypes.VoIP;
                    else if (IsPlayer)
                        _appType = GlobalDefinitions.AppTypes.Player;
                    else if (IsBrowser)
                        _appType = GlobalDefinitions.AppTypes.Browser;
                    else if (IsRecording)
                        _appType = GlobalDefinitions.AppTypes.Recording;
                    else if (IsGame)
                        _appType = GlobalDefinitions.AppTypes.Game;
                    FollowerLog.Log("FollowerCore.AppType", Severity.INFORMATION, "Application type=" + _appType);
                }

                return _appType;
            }
        }
        /// <summary>
        /// Written by the AppName setter; Follower matches against this lower-cased name, while
        /// process searches use AppName.
        /// </summary>
        public string OriginalAppName = string.Empty;

        /// <summary>
        /// The setter lower-cases the value into OriginalAppName. Hosted members are mapped to
        /// ApplicationFrameHost so the process search finds their host, g2mcomm maps to g2mui, and
        /// all others keep the lower-cased name. Example: setting "Music.UI" stores "music.ui" and
        /// AppName becomes "ApplicationFrameHost". A null value throws at ToLower.
        /// </summary>
        public string AppName
        {
            get { return _appName; }
            set
            {
                OriginalAppName = value.ToLower();

                // Some apps need to have the host app's name
                _appName = OriginalAppName == "skypehost" || OriginalAppName == "skypeapp" || 
                    OriginalAppName == "skype4life" || OriginalAppName == "music.ui" ||
                    OriginalAppName == "video.ui" || OriginalAppName == "soundrec" || OriginalAppName == "minesweeper" || 
                    OriginalAppName == "windows.media.backgroundplayback"
                    ? "ApplicationFrameHost" : OriginalAppName;

                // Override original name to control UI stuff
                _appName = OriginalAppName == "g2mcomm" ? "g2mui" : _appName;

                FollowerLog.Log("FollowerCore.AppSettings", Severity.INFORMATION, "OriginalAppName=" + OriginalAppName);
                FollowerLog.Log("FollowerCore.AppSettings", Severity.INFORMATION, "AppName=" + _appName);

                // IsTopAdjust is only switched on here, never off, so AppHeight must be set after
                // AppName for the extra height to apply.
                if (OriginalAppName == "g2mcomm") IsTopAdjust = true;
            }
        }

        /// <summary>
        /// The adjustment is applied at set time. Example: with IsTopAdjust true, setting 20 stores
        /// 24; a value set before IsTopAdjust became true is not changed later.
        /// </summary>
        public int AppHeight
        {
            get { return _appHeight; }
            set
            {
                _appHeight = value;
                if (IsTopAdjust) _appHeight += 4;
            }
        }
        /// <summary>
        /// -1 until AppHandle's VoIP path stores the Id of the first process named AppName.
        /// </summary>
        public int processId = -1;

        #endregion
    }
    #region GLOBAL ENUMERATIONS
    /// <summary>
    /// Holds the enums, registry names and GetDescription extension that AppSettings uses to map
    /// enum members to process names.
    /// </summary>
    public static class GlobalDefinitions
    {
        #region ENUMERATIONS
        public enum SspValues
        {
            Bypass = 0x0,
            OnlyMyVoice = 0x1,
            Conference = 0x2,
            ASR = 0x9,
            MultiAngle = 0x3,
            VoiceRecog = 0x4
        }

        public enum IbnrValues
        {
            AlwaysOff = 0x0,
            AlwaysOn = 0x1,
            ThisCallOff = 0x10,
            ThisCallOn = 0x100
        }

        /// <summary>
        /// Every nonzero member is a single bit, so values can be combined in one stored integer
        /// and cleared one at a time by StripRegMonitorValue.
        /// </summary>
        public enum UtilValues
        {
            None = 0x00000000,
            ClassicMode = 0x00000001,
            MultiStream = 0x00000002,
            CloseApp = 0x00000004,
            CloseFollow = 0x00000008,
            DisplayDolbyEq = 0x00000020,
            OpenCpEq = 0x00000040,

            /// <summary>
            /// Close the App followed by Dolby MS
            /// </summary>
            VoipStreamClose = 0x80,

            /// <summary>
            /// Initiate the Follower Flow
            /// </summary>
            InitFlow = 0x20000000,
            /// <summary>
            /// Enable the Follower's Flow
            /// </summary>
            Follower = 0x40000000
        }

        public enum MicValues
        {
            None = 0,
            Internal = 1,
            External = 2
        }

        public enum OutputModeValues
        {
            Bypass = 0,
            Music = 1,
            Voice = 2,
            Movie = 3,
            Game = 5
        }

        /// <summary>
        /// None is both the unclassified result and the marker AppType uses for not yet computed.
        /// </summary>
        public enum AppTypes
        {
            None,
            VoIP,
            Player,
            Browser,
            Recording,
            Game
        }
        #endregion

        #region GLOBALS
        public static string AppSyncKey { get { return _appSyncKey; } }
        /// <summary>
        /// While _is64BitOs is null, the answer is whether the ProgramFiles(x86) environment
        /// variable exists. The result is not stored, so the check runs on every read, and any
        /// exception yields false.
        /// </summary>
        public static bool Is64BitOs
        {
            get
            {
                bool is_64bit= false;
                try
                {
                    if (_is64BitOs == null)
                        is_64bit = Environment.GetEnvironmentVariable("ProgramFiles(x86)") != null;
                    else
                        is_64bit=_is64BitOs == true;
                }
                catch (Exception)
                {
                }

                return is_64bit;
            }
        }

        // Callario application settings holder
        private const string _companyName = "Callario";
        /// <summary>
        /// Relative registry path, ending in \Sync, that StripRegMonitorValue opens under
        /// LocalMachine.
        /// </summary>
        private static string _appSyncKey = @"Software\" + _companyName + @"\Sync";
        private static bool? _is64BitOs = null;
        #endregion

        #region SHARED SYNC SETTINGS
        /// <summary>
        /// Stores the Driver Sync Mode (Bypass, Voice, Music, Movie, Game)
        /// </summary>
        public const String SyncModeValue = "ModeStatus";

        /// <summary>
        /// Stores the Driver SSP Mode (Bypass, MOV, Conf, ASR, MA, VRM, DEV)
        /// </summary>
        public const String SyncSspValue = "SspStatus";

        /// <summary>
        /// Stores the IBNR Mode
        /// </summary>
        public const String SyncIbnrValue = "IbnrStatus";

        /// <summary>
        /// Sends the MIC Status
        /// </summary>
        public const String SyncMicValue = "MicStatus";

        /// <summary>
        /// Sends the Jack Status
        /// </summary>
        public const String SyncJackValue = "JackStatus";

        /// <summary>
        /// Stores the Driver Util Mode for SSP, Dolby Volume, AI Central
        /// </summary>
        public const String SyncUtilValue = "UtilStatus";

        /// <summary>
        /// Stores the followed application to close
        /// </summary>
        public const String SyncAppCloseValue = "FollowerAppToClose";

        /// <summary>
        /// Strip control reg bit 
        /// </summary>
        /// <param name="sync">reg to read</param>
        /// <param name="strip">strip bit</param>
        public static void StripRegMonitorValue(string sync, int strip)
        {
            // Clears the strip bits and writes the value back only when the read succeeds, so a
            // missing value is never created. Example: stored 0x4000000C with strip 0x8
            // (CloseFollow) becomes 0x40000004. The -1 start value is overwritten by a successful
            // read.
            Int32 reg = -1;
            if (RegistryUtils.ReadInt32(Microsoft.Win32.RegistryHive.LocalMachine, AppSyncKey, sync, ref reg))
            {
                reg &= ~strip;
                RegistryUtils.WriteInt32(Microsoft.Win32.RegistryHive.LocalMachine, AppSyncKey, sync, reg);
            }
        }
        #endregion

        #region METHODS
        /// <summary>
        /// Extension that returns a member's DescriptionAttribute text. It returns null when the
        /// value matches no named member, e.g. a combined flag or out-of-range number, or when the
        /// member has no Description. AppSettings compares these strings directly, so members
        /// sharing a description would compare equal.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            Type type = value.GetType();
            string name = Enum.GetName(type, value);
            if (name != null)
            {
                var field = type.GetField(name);
                if (field != null)
                {
                    DescriptionAttribute attr =
                           Attribute.GetCustomAttribute(field,
                             typeof(DescriptionAttribute)) as DescriptionAttribute;
                    if (attr != null)
                    {
                        return attr.Description;
                    }
                }
            }
            return null;
        }
        #endregion
    }
    #endregion
}
