/*
 * Applies a UI language. SetLocale maps the requested name through LocalizationManager and sets
 * two static GUI-variant flags from the gui number. It then loads a ResourceManager from the
 * resource assembly in Languages\<mapped name> beside this assembly and sets the resources'
 * culture. Failures are logged, not thrown, and all static fields are shared across instances.
 */
using System.Globalization;
using System.Resources;
using FollowerCore.Utilities;
using System.IO;
using System.Reflection;
namespace FollowerCore
{
    public class SetLocalization
    {
        public static bool IsEvritra = false;
        public static bool IsDell = false;

        public static string mappedLanguageName= string.Empty;

        public void SetLocale(string language, int gui)
        {
            // The property is read only for its side effect, before GetMappedName runs.
            _ = LocalizationManager.LocalizationTable;
            mappedLanguageName = LocalizationManager.GetMappedName(language.ToLower());
            FollowerLog.Log("SmartAudioApp:SetLocale()", Severity.INFORMATION,
                "Initial language name: '" + language + "'; mapped language name: '" + mappedLanguageName + "'");

            IsEvritra = gui == 1;
            IsDell = gui == 2;

            try
            {
                // Building the CultureInfo first means an unknown mapped name throws
                // ArgumentException, whose subclass CultureNotFoundException covers unknown
                // cultures, and the resource override is skipped.
                CultureInfo CI = new CultureInfo(mappedLanguageName);

                // Both arguments are the mapped name, so the folder name and the resource
                // base-name suffix are the same.
                OverrideResourceManager(mappedLanguageName, mappedLanguageName);
                // Set after OverrideResourceManager, which clears Culture to null, so this culture
                // is the one left in effect.
                SmartAudio.Localization.Properties.Resources.Culture = CI;
            }
            catch (System.ArgumentException ex)
            {
                FollowerLog.Log("SmartAudioApp:SetLocale", Severity.FATALERROR, ex);
            }
        }
        public void OverrideResourceManager(string language, string locale)
        {
            try
            {
                FileInfo fi = new FileInfo(this.GetType().Assembly.Location);

                var customLanguageFilePath = fi.DirectoryName + "\\Languages\\" + language + "\\" + LocalizationManager.LocaleDLLName;
                if (File.Exists(customLanguageFilePath))
                {
                    var anAssembly = Assembly.LoadFile(customLanguageFilePath);

                    // The base name ends with the locale, e.g. locale fr-FR gives
                    // SmartAudio.Properties.Resources.fr-FR.
                    var resManager = new ResourceManager(string.Format("SmartAudio.Properties.Resources.{0}", locale), anAssembly);

                    // Server 2008 R2 attempts to set CultureInfo to NULL so do it after assignment of the ResourceMananger
                    SmartAudio.Localization.Properties.Resources.Culture = null;
                    SmartAudio.Localization.Properties.Resources.ResourceManager = resManager;
                }
                else
                {
                    // The existing ResourceManager is left in place when the language file is
                    // missing.
                    FollowerLog.Log("SmartAudioApp::OverrideResourceManager()", Severity.FATALERROR, "Language file (" + customLanguageFilePath + ") not found");
                }
            }
            catch (System.Exception e)
            {
                FollowerLog.Log("SmartAudioApp::OverrideResourceManager()", Severity.FATALERROR, "Error while overriding resource manager", e);
            }
        }
    }
}
