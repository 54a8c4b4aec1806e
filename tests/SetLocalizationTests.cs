/*
 * Checks that SetLocale maps a language name to a culture, sets the branding flags and installs a
 * language pack's strings. It also checks what happens with unknown names and with cultures that
 * have no pack. Every test resets the shared static resources first, because the results depend on
 * those statics.
 */
using System.Resources;
using SmartAudio.Localization.Properties;
using Xunit;

namespace FollowerCore.Tests
{
    public class SetLocalizationTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this reset runs before every one.
        /// </summary>
        public SetLocalizationTests()
        {
            // Each test starts from the neutral resources
            Resources.ResourceManager = null;
            // A null manager makes the next read rebuild the neutral manager.
            Resources.Culture = null;
        }

        #region SET LOCALE
        [Fact]
        public void SetLocaleSwitchesLanguageAndBranding()
        {
            // Brand 1 is expected to set IsEvritra and not IsDell.
            new SetLocalization().SetLocale("French", 1);

            Assert.Equal("fr-FR", SetLocalization.mappedLanguageName);
            Assert.True(SetLocalization.IsEvritra);
            Assert.False(SetLocalization.IsDell);
            Assert.Equal("fr-FR", Resources.Culture.Name);
            Assert.Equal("Bonjour", Resources.ResourceManager.GetString("Greeting", Resources.Culture));

            // A second call must overwrite both static flags, not just set one.
            new SetLocalization().SetLocale("German", 2);
            Assert.False(SetLocalization.IsEvritra);
            Assert.True(SetLocalization.IsDell);
        }

        [Fact]
        public void SetLocaleKeepsTheCultureForANameThatIsNoCulture()
        {
            new SetLocalization().SetLocale("French", 0);

            // Klingon is lower-cased and, being absent from the table, kept as is; with no culture
            // of that name, fr-FR stays.
            new SetLocalization().SetLocale("Klingon", 0);

            Assert.Equal("klingon", SetLocalization.mappedLanguageName);
            Assert.Equal("fr-FR", Resources.Culture.Name);
        }
        #endregion

        #region LANGUAGE PACKS
        [Fact]
        public void OverrideResourceManagerLoadsTheLanguagePack()
        {
            Assert.Equal("Hello", Resources.ResourceManager.GetString("Greeting"));

            // Only the manager is swapped, so Culture stays null and plain GetString returns the
            // pack's text.
            new SetLocalization().OverrideResourceManager("fr-FR", "fr-FR");

            Assert.Null(Resources.Culture);
            Assert.Equal("Bonjour", Resources.ResourceManager.GetString("Greeting"));
        }

        [Fact]
        public void OverrideResourceManagerKeepsTheManagerWhereThereIsNoPack()
        {
            ResourceManager neutral = Resources.ResourceManager;

            // With no de-DE pack, the very same manager instance must remain.
            new SetLocalization().OverrideResourceManager("de-DE", "de-DE");

            Assert.Same(neutral, Resources.ResourceManager);
        }
        #endregion
    }
}
