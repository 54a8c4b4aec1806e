/*
 * Checks StripRegMonitorValue against a test value under the Sync key. It checks that the call
 * clears only the given bit and creates no value that did not exist. It also checks that Is64BitOs
 * follows the ProgramFiles(x86) environment variable, restoring that variable afterwards.
 */
using System;
using FollowerCore.Utilities;
using Microsoft.Win32;
using Xunit;

namespace FollowerCore.Tests
{
    public class GlobalDefinitionsTests
    {
        /// <summary>
        /// A name apart from SyncUtilValue, so the tests leave the panel's value alone.
        /// </summary>
        private const string TestValue = "FollowerCoreTestStatus";

        #region SYNC VALUES
        [Fact]
        public void StripRegMonitorValueClearsTheBit()
        {
            // 0x45 has the CloseApp bit set among others; clearing it should leave 0x41.
            RegistryUtils.WriteInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, TestValue, 0x45);

            GlobalDefinitions.StripRegMonitorValue(TestValue, (int)GlobalDefinitions.UtilValues.CloseApp);

            int value = 0;
            Assert.True(RegistryUtils.ReadInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, TestValue, ref value));
            Assert.Equal(0x41, value);
        }

        [Fact]
        public void StripRegMonitorValueCreatesNoMissingValue()
        {
            // With false, DeleteValue does not throw when the value is already absent.
            using (RegistryKey sync = Registry.LocalMachine.CreateSubKey(GlobalDefinitions.AppSyncKey))
                sync.DeleteValue(TestValue, false);

            GlobalDefinitions.StripRegMonitorValue(TestValue, (int)GlobalDefinitions.UtilValues.CloseApp);

            // The sentinel 7 must survive, which shows no value was written by the strip.
            int value = 7;
            Assert.False(RegistryUtils.ReadInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, TestValue, ref value));
            Assert.Equal(7, value);
        }
        #endregion

        #region 64-BIT OS
        [Fact]
        public void Is64BitOsFollowsProgramFilesX86()
        {
            string programFilesX86 = Environment.GetEnvironmentVariable("ProgramFiles(x86)");
            try
            {
                // Flipping the variable between two reads shows the property is evaluated on each
                // read.
                Environment.SetEnvironmentVariable("ProgramFiles(x86)", @"C:\Program Files (x86)");
                Assert.True(GlobalDefinitions.Is64BitOs);
                Environment.SetEnvironmentVariable("ProgramFiles(x86)", null);
                Assert.False(GlobalDefinitions.Is64BitOs);
            }
            finally
            {
                // Restored in finally so other tests see the machine's own setting.
                Environment.SetEnvironmentVariable("ProgramFiles(x86)", programFilesX86);
            }
        }
        #endregion
    }
}
