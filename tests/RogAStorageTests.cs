/*
 * Drives the RogA storages end to end against the shared in-memory settings service: a profile
 * exported to local storage and imported back, the overwrite rule of saving, and cloud storage's
 * sign-in gate. Names carry a fresh Guid, so tests and repeated runs do not collide over stored
 * files or profiles.
 */
using System;
using System.Linq;
using NahimicSettingsControlLib;
using NahimicSettingsWPFControls;
using SonicStudioMB;
using Xunit;

namespace SonicStudioMB.Tests
{
    public class RogAStorageTests
    {
        /// <summary>
        /// Scans the service's profiles in index order and returns the first whose name matches, or
        /// null; test names are unique, so at most one matches.
        /// </summary>
        static INSProfile FindProfile(string name)
        {
            int count;
            NahimicSettingsControl.s_NahimicSettings.GetProfileCount(out count);
            for (int i = 0; i < count; ++i)
            {
                INSProfile profile;
                NahimicSettingsControl.s_NahimicSettings.GetProfile(i, out profile);
                string profileName;
                profile.GetName(out profileName);
                if (profileName == name)
                    return profile;
            }
            return null;
        }

        static bool Save(RogAStorage storage, RogA rogA, bool overwrite)
        {
            bool? saved = null;
            storage.SaveRogA(rogA, overwrite, (success, _) => saved = success);
            // saved is set only by the callback, so Value throws if SaveRogA returns without
            // having called it.
            return saved.Value;
        }

        [Fact]
        public void ProfileExportedLocallyAndImportedBackLandsInTheSettingsWithItsSettings()
        {
            string name = "export-" + Guid.NewGuid();
            INSProfile profile;
            NahimicSettingsControl.s_NahimicSettings.AddProfile(name, out profile);
            profile.SetSettingValue(ENahimicSetting.BassBoostLevel, 0.75f);
            // A setting never written reads 0, so reading back the nonzero values 0.75 and 1 shows
            // they were carried over rather than defaulted.
            profile.SetSettingValue(ENahimicSetting.ReverbOnOff, 1f);

            RogA exported = new RogA { Name = name };
            exported.InitSettings(profile);
            LocalRogAStorage storage = new LocalRogAStorage();
            Assert.True(Save(storage, exported, true));

            // Profiles made by AddProfile are deletable, so this removal goes through and the
            // import below must recreate the profile.
            NahimicSettingsControl.s_NahimicSettings.RemoveProfile(profile);
            Assert.Null(FindProfile(name));

            RogA imported = storage.RogAs.Single(rogA => rogA.Name == name);
            Assert.True(imported.CanBeDeleted);
            imported.SaveToProfile();

            INSProfile restored = FindProfile(name);
            Assert.NotNull(restored);
            float bassBoost, reverb;
            restored.GetSettingValue(ENahimicSetting.BassBoostLevel, out bassBoost);
            restored.GetSettingValue(ENahimicSetting.ReverbOnOff, out reverb);
            Assert.Equal(0.75f, bassBoost);
            Assert.Equal(1f, reverb);
            storage.DeleteRogA(imported);
        }

        [Fact]
        public void SaveWithoutOverwriteOfAStoredNameFails()
        {
            LocalRogAStorage storage = new LocalRogAStorage();
            RogA rogA = new RogA { Name = "twice-" + Guid.NewGuid() };

            Assert.True(Save(storage, rogA, false));
            // The name is now stored, so a second save without overwrite reports failure, while
            // the following save with overwrite succeeds.
            Assert.False(Save(storage, rogA, false));
            Assert.True(Save(storage, rogA, true));
            storage.DeleteRogA(rogA);
        }

        [Fact]
        public void CloudIsReadyOnlyAfterSignInAndListsBackWhatItSaved()
        {
            CloudRogAStorage cloud = new CloudRogAStorage();
            string userId = "user-" + Guid.NewGuid();
            RogA rogA = new RogA { Name = "cloud" };
            Assert.False(cloud.IsReady);
            // Before sign-in the test expects saving to report failure even with overwrite
            // allowed.
            Assert.False(Save(cloud, rogA, true));

            Assert.False(cloud.SignIn(userId, ""));
            Assert.False(cloud.IsReady);

            string raised = null;
            // Keeps the last property name raised, so the assertion checks that the successful
            // sign-in announced IsReady.
            cloud.PropertyChanged += (sender, e) => raised = e.PropertyName;
            Assert.True(cloud.SignIn(userId, "secret"));
            Assert.True(cloud.IsReady);
            Assert.Equal("IsReady", raised);

            Assert.True(Save(cloud, rogA, false));
            Assert.Equal(new[] { "cloud" }, cloud.RogAs.Select(stored => stored.Name));
            cloud.DeleteRogA(rogA);
        }
    }
}
