using System;
using System.IO;

namespace FollowerCore.Utilities
{
    public enum Severity
    {
        INFORMATION,
        FATALERROR
    }

    /// <summary>
    /// Appends one line a call (time, severity, source, message) to FollowerCore.log in the temp
    /// folder; a failure to log is swallowed, never thrown into the caller.
    /// </summary>
    public static class FollowerLog
    {
        #region FIELDS
        private static readonly string _logFile = Path.Combine(Path.GetTempPath(), "FollowerCore.log");
        private static readonly object _lock = new object();
        #endregion

        #region METHODS
        public static void Log(string source, Severity severity, string message)
        {
            try
            {
                string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + severity + " " + source + ": " +
                    message.Replace(Environment.NewLine, " ");
                lock (_lock)
                    File.AppendAllText(_logFile, line + Environment.NewLine);
            }
            catch (Exception)
            {
            }
        }

        public static void Log(string source, Severity severity, Exception ex)
        {
            Log(source, severity, Convert.ToString(ex));
        }

        public static void Log(string source, Severity severity, string message, Exception ex)
        {
            Log(source, severity, message + ": " + ex);
        }
        #endregion
    }
}
