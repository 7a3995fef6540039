/*
 * Checks AppSettings by writing its static properties and reading them back, and by writing its
 * preference file directly so that later reads meet values that cannot be parsed.
 */
using System.IO;
using SonicStudioMB;
using Xunit;

namespace SonicStudioMB.Tests
{
    public class AppSettingsTests
    {
        [Fact]
        public void KeepsWhatItIsGivenAcrossReads()
        {
            // Settings are static and shared by all tests, so each test sets the values it asserts
            // rather than relying on what another test left.
            AppSettings.FirstLaunch = false;
            AppSettings.MicMode = 3;

            Assert.False(AppSettings.FirstLaunch);
            Assert.Equal(3, AppSettings.MicMode);
        }

        [Fact]
        public void NullClearsAStoredValue()
        {
            AppSettings.MicMode = 3;
            AppSettings.AWS_UserID = "someone";

            AppSettings.MicMode = null;
            AppSettings.AWS_UserID = null;

            Assert.Null(AppSettings.MicMode);
            Assert.True(string.IsNullOrEmpty(AppSettings.AWS_UserID));
        }

        [Fact]
        public void UnparsableValueReadsAsDefaultAndAbsentNoiseSupressorReadsTrue()
        {
            // Replaces the whole file, so MicMode and FirstLaunch hold unparsable text and every
            // other stored value, ExtMicRtkNoiseSupressorState included, is gone before the reads
            // below.
            File.WriteAllText(AppSettings.tempFolderPath + "\\SonicStudioApp.pref",
                "<Settings><MicMode Value=\"loud\" /><FirstLaunch Value=\"maybe\" /></Settings>");

            Assert.Null(AppSettings.MicMode);
            Assert.False(AppSettings.FirstLaunch);
            Assert.True(AppSettings.ExtMicRtkNoiseSupressorState);
        }
    }
}
