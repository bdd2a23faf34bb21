/*
 * Tests that load AnprLicManager with the native libraries from the test output folder, check that
 * every licence query and activation reports no licence, and check that a folder without the
 * libraries fails at construction.
 */
using System;
using System.IO;
using NorbeVo;
using Xunit;

namespace Program.Tests.NorbeVo
{
    public class AnprLicManagerTests
    {
        [Fact]
        public void NativeLibrariesRefuseEveryLicence()
        {
            // The using block disposes the manager, which is created from the folder the tests run
            // in.
            using (AnprLicManager manager = new AnprLicManager(AppDomain.CurrentDomain.BaseDirectory))
            {
                // Init with empty strings returns 0, and the later activation calls all return
                // negative codes or null.
                Assert.Equal(0, manager.Init("", ""));
                Assert.False(manager.IsServerRuntimeLicenseActivated());
                Assert.Equal(0, manager.IsClientRuntimeLicenseActivated());
                Assert.True(manager.ActivateServerRuntimeLicense("") < 0);
                Assert.True(manager.ActivateClientRuntimeLicense() < 0);
                Assert.True(manager.ActivateServerTrialLicense() < 0);
                Assert.Equal(0, manager.GetServerTrialLicenseExpiryDays());
                Assert.Null(manager.GetActivatedServerRuntimeLicenseInfo());
                Assert.Null(manager.ActivateClienrRuntimeLicenseOfflineStep1());
                Assert.True(manager.ActivateClientRuntimeLicenseOfflineStep2("") < 0);
            }
        }

        [Fact]
        public void FolderWithoutNativeLibrariesThrows()
        {
            // The libraries are looked for when the manager is built, so the constructor throws
            // FileNotFoundException.
            Assert.Throws<FileNotFoundException>(() => new AnprLicManager(Path.Combine(Path.GetTempPath(), "sem-bibliotecas")));
        }
    }
}
