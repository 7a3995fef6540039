/*
 * Checks Language's code names and value equality, and that LanguageList offers one language for
 * each Localization.<code>.xaml file in the source tree.
 */
using System;
using System.IO;
using System.Linq;
using LanguageManager;
using LanguageManagerCOMLib;
using Xunit;

namespace SonicStudioMB.Tests
{
    public class LanguageTests
    {
        [Fact]
        public void CodeNameNamesTheFileAndEqualityFollowsELang()
        {
            Assert.Equal("en", new Language(ENhLanguage.enLANG_Default).CodeName);
            Assert.Equal("fr", new Language(ENhLanguage.enLANG_French).CodeName);
            Assert.Equal(new Language(ENhLanguage.enLANG_German), new Language(ENhLanguage.enLANG_German));
            Assert.NotEqual(new Language(ENhLanguage.enLANG_German), new Language(ENhLanguage.enLANG_Spanish));
        }

        [Fact]
        public void LanguageListOffersExactlyTheLanguagesWithALocalizationFile()
        {
            DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
            // Walks up from the test's build folder to the first ancestor holding
            // src/Localization, so the files are found wherever the build output lies.
            while (!Directory.Exists(Path.Combine(dir.FullName, "src", "Localization")))
                dir = dir.Parent;
            // For Localization.fr.xaml, GetFileNameWithoutExtension gives Localization.fr, and the
            // substring after the prefix gives fr.
            var fileCodes = Directory.GetFiles(Path.Combine(dir.FullName, "src", "Localization"), "Localization.*.xaml")
                .Select(path => Path.GetFileNameWithoutExtension(path).Substring("Localization.".Length))
                .OrderBy(code => code);

            // Both sides are sorted, so only the codes themselves matter; a missing, extra or
            // duplicated code fails the comparison.
            Assert.Equal(fileCodes, new LanguageList().Select(lang => lang.CodeName).OrderBy(code => code));
        }
    }
}
