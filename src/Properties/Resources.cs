using System.Globalization;
using System.Resources;

namespace SmartAudio.Localization.Properties
{
    /// <summary>
    /// The panel's UI strings: the neutral ones come from Resources.resx beside this file, and
    /// SetLocalization swaps in a language pack's manager.
    /// </summary>
    public class Resources
    {
        #region FIELDS
        private static ResourceManager _resourceManager;
        private static CultureInfo _culture;
        #endregion

        #region PROPERTIES
        public static ResourceManager ResourceManager
        {
            get
            {
                if (_resourceManager == null)
                    _resourceManager = new ResourceManager(typeof(Resources));
                return _resourceManager;
            }
            set { _resourceManager = value; }
        }

        public static CultureInfo Culture
        {
            get { return _culture; }
            set { _culture = value; }
        }
        #endregion
    }
}
