/*
 * Checks how AppSettings turns an application name into its follower, type, flags, search name and
 * height. The process and window tests start a copy of /bin/sleep under the followed name, so that
 * a lookup by process name finds it. They kill that copy in a finally block.
 */
using System;
using System.Diagnostics;
using System.IO;
using FollowerCore;
using Xunit;

namespace FollowerCore.Tests
{
    public class AppSettingsTests
    {
        #region CLASSIFY
        [Fact]
        public void ClassifiesAFollowedApplicationByItsExecutableName()
        {
            // AppName is the only input, and it is stored lower-cased in both OriginalAppName and
            // AppName.
            AppSettings app = new AppSettings { AppName = "Skype" };

            Assert.Equal("skype", app.OriginalAppName);
            Assert.Equal("skype", app.AppName);
            Assert.Equal(AppSettings.FollowerApp.skype, app.Follower);
            Assert.True(app.IsVoIP);
            Assert.True(app.IsVoIPSeparateApp);
            Assert.False(app.IsBrowser);
            Assert.Equal(GlobalDefinitions.AppTypes.VoIP, app.AppType);
        }

        /// <summary>
        /// Each row pairs an executable name with the AppType it should yield.
        /// </summary>
        [Theory]
        [InlineData("vlc", GlobalDefinitions.AppTypes.Player)]
        [InlineData("firefox", GlobalDefinitions.AppTypes.Browser)]
        [InlineData("audacity", GlobalDefinitions.AppTypes.Recording)]
        [InlineData("minesweeper", GlobalDefinitions.AppTypes.Game)]
        public void AppTypeIsTheCategoryOfTheName(string name, GlobalDefinitions.AppTypes appType)
        {
            Assert.Equal(appType, new AppSettings { AppName = name }.AppType);
        }

        [Fact]
        public void StoreAppsAreSearchedUnderTheirHostProcess()
        {
            // The search name becomes the host process, while Follower still records which app it
            // is.
            AppSettings app = new AppSettings { AppName = "Music.UI" };

            Assert.Equal("ApplicationFrameHost", app.AppName);
            Assert.Equal(AppSettings.FollowerApp.musicui, app.Follower);
            Assert.True(app.IsPlayer);
        }

        [Fact]
        public void G2mcommIsSearchedAsG2muiWithTheTopAdjust()
        {
            AppSettings app = new AppSettings { AppName = "g2mcomm" };
            // AppHeight is set to 20 and read back as 24, so a top-adjust app gets 4 added.
            app.AppHeight = 20;

            Assert.Equal("g2mui", app.AppName);
            Assert.True(app.IsTopAdjust);
            Assert.Equal(24, app.AppHeight);
            Assert.True(app.IsVoIPSeparateApp);
        }

        [Fact]
        public void IsVoIPSeparateAppNeedsIsVoIP()
        {
            // IsVoIP = false, set after the name, is enough to turn off the separate-app flag;
            // lync is no separate app even with defaults.
            Assert.False(new AppSettings { AppName = "skypehost", IsVoIP = false }.IsVoIPSeparateApp);
            Assert.False(new AppSettings { AppName = "lync" }.IsVoIPSeparateApp);
        }

        [Fact]
        public void GetDescriptionIsNullForAValueThatIsNoMember()
        {
            Assert.Equal("video.ui", GlobalDefinitions.GetDescription(AppSettings.FollowerApp.videoui));
            // 999 matches no FollowerApp member, so a null comes back instead of an exception.
            Assert.Null(GlobalDefinitions.GetDescription((AppSettings.FollowerApp)999));
        }
        #endregion

        #region PROCESS AND WINDOW
        [Fact]
        public void AppProcessIsTheProcessRunningUnderTheFollowedName()
        {
            // The copy runs under the name vlc, so AppProcess has a process to find.
            Process vlc = StartProcessNamed("vlc");
            try
            {
                Assert.Equal(vlc.Id, new AppSettings { AppName = "vlc" }.AppProcess.Id);
            }
            finally
            {
                // WaitForExit after Kill makes sure the process is gone before the null check
                // below.
                vlc.Kill();
                vlc.WaitForExit();
            }
            Assert.Null(new AppSettings { AppName = "vlc" }.AppProcess);
        }

        [Fact]
        public void AppHandleIsClassicSkypesMainFormDuringACall()
        {
            // The same folder StartProcessNamed uses; the first number on each line is a handle,
            // and the second matches an earlier line's first number.
            string windows = Path.Combine(Path.GetTempPath(), "FollowerCoreTests", "windows.txt");
            string[] callWindows =
            {
                "100 0 1 0 0 800 600 tSkMainForm Skype - user",
                "101 100 1 0 0 800 600 TConversationForm Call with friend",
                "102 101 1 0 0 800 600 TLiveConversationPanel ",
                "103 102 1 0 0 320 240 TVideoWindow"
            };
            Process skype = StartProcessNamed("skype");
            try
            {
                // Points the window functions at the file listed in the lines above.
                Environment.SetEnvironmentVariable("USER32_WINDOWS", windows);
                File.WriteAllLines(windows, callWindows);
                Assert.Equal((IntPtr)100, new AppSettings { AppName = "skype" }.AppHandle);

                // The same windows with no child in the panel: no call, so not the main form
                File.WriteAllLines(windows, new[] { callWindows[0], callWindows[1], callWindows[2] });
                // Without the TVideoWindow line there is no call, so the main form must not be
                // chosen.
                Assert.NotEqual((IntPtr)100, new AppSettings { AppName = "skype" }.AppHandle);
            }
            finally
            {
                // Cleared in finally so later tests do not read this window list.
                Environment.SetEnvironmentVariable("USER32_WINDOWS", null);
                skype.Kill();
                skype.WaitForExit();
            }
        }

        [Fact]
        public void AppHandleIsZeroWhileNoProcessOfTheNameRuns()
        {
            // No process of either name runs here, so neither lookup has a window to return.
            Assert.Equal(IntPtr.Zero, new AppSettings { AppName = "vlc" }.AppHandle);
            Assert.Equal(IntPtr.Zero, new AppSettings { AppName = "skype" }.AppHandle);
        }

        // A copy of sleep under the given name, which Process.GetProcessesByName finds by that name
        private static Process StartProcessNamed(string name)
        {
            string folder = Path.Combine(Path.GetTempPath(), "FollowerCoreTests");
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, name);
            // Overwriting lets reruns replace a copy left over from an earlier run.
            File.Copy("/bin/sleep", path, true);
            // Sixty seconds keeps the copy alive for the whole test, which kills it.
            return Process.Start(path, "60");
        }
        #endregion
    }
}
