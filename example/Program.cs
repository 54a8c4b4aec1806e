/*
 * Sets the UI language from the first argument and prints the culture and the Greeting string that
 * result. It then builds one AppSettings for each further argument and prints what it derives from
 * that name. Last, it reads UtilStatus from the Sync key in HKLM, clears the CloseApp bit and
 * reads the value again. It reads again because the strip writes only to the registry and leaves
 * the local copy alone.
 */
using System;
using System.Linq;
using FollowerCore.Utilities;
using Microsoft.Win32;
using SmartAudio.Localization.Properties;

namespace FollowerCore.Example
{
    /// <summary>
    /// Example LANGUAGE APPNAME...: does the panel's part around FollowerCore. It sets the language,
    /// follows each named application, then clears the CloseApp bit of the Sync value UtilStatus,
    /// as the panel does once the followed application has closed.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            // With no arguments there is no language to set, so it stops here before touching the
            // resources or the registry.
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: Example LANGUAGE APPNAME...");
                return;
            }

            // This must run before the next line, which prints the statics that SetLocale sets.
            new SetLocalization().SetLocale(args[0], 0);
            Console.WriteLine("Language: " + SetLocalization.mappedLanguageName + "; culture: " + Resources.Culture +
                "; Greeting: " + Resources.ResourceManager.GetString("Greeting", Resources.Culture));

            // Skip(1) drops the language, so a lone language argument runs no loop body.
            foreach (string appName in args.Skip(1))
            {
                AppSettings app = new AppSettings { AppName = appName };
                // The value read back can differ from the one set: the g2mcomm test sets 20 and
                // expects 24.
                app.AppHeight = 20;
                Console.WriteLine("AppName: " + app.AppName + "; Follower: " + app.Follower + "; AppType: " + app.AppType +
                    "; IsVoIPSeparateApp: " + app.IsVoIPSeparateApp + "; AppHeight: " + app.AppHeight);
                // AppProcess is null while no process of that name runs, so the process line is
                // skipped.
                if (app.AppProcess != null)
                    Console.WriteLine("  process " + app.AppProcess.Id + "; AppHandle: " + app.AppHandle);
            }

            int utilStatus = 0;
            // When the key or value is missing or is not a DWORD, ReadInt32 answers false and
            // leaves utilStatus at 0.
            if (RegistryUtils.ReadInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, GlobalDefinitions.SyncUtilValue, ref utilStatus))
            {
                Console.WriteLine("UtilStatus before: 0x" + utilStatus.ToString("X"));
                // In the tests, 0x45 becomes 0x41 after this call.
                GlobalDefinitions.StripRegMonitorValue(GlobalDefinitions.SyncUtilValue, (int)GlobalDefinitions.UtilValues.CloseApp);
                // The result is not checked because the first read has just succeeded.
                RegistryUtils.ReadInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, GlobalDefinitions.SyncUtilValue, ref utilStatus);
                Console.WriteLine("UtilStatus after: 0x" + utilStatus.ToString("X"));
            }
            else
                Console.WriteLine("UtilStatus: none");
        }
    }
}
