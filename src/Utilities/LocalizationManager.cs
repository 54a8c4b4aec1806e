using System.Collections.Generic;

namespace FollowerCore.Utilities
{
    /// <summary>
    /// Maps the lower-case English names of the panel's languages to culture names, and names the
    /// file of a language pack.
    /// </summary>
    public static class LocalizationManager
    {
        #region FIELDS
        /// <summary>
        /// File name of a language pack, found at Languages\&lt;culture&gt;\ beside FollowerCore.dll.
        /// </summary>
        public const string LocaleDLLName = "FollowerCore.resources.dll";

        private static Dictionary<string, string> _localizationTable;
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Built on first read.
        /// </summary>
        public static Dictionary<string, string> LocalizationTable
        {
            get
            {
                if (_localizationTable == null)
                    _localizationTable = new Dictionary<string, string>
                    {
                        { "english", "en-US" },
                        { "french", "fr-FR" },
                        { "german", "de-DE" },
                        { "italian", "it-IT" },
                        { "spanish", "es-ES" },
                        { "portuguese", "pt-BR" },
                        { "japanese", "ja-JP" },
                        { "chinese", "zh-CN" }
                    };
                return _localizationTable;
            }
        }
        #endregion

        #region METHODS
        /// <summary>
        /// Gives the culture name mapped to name; a name the table lacks comes back unchanged.
        /// </summary>
        public static string GetMappedName(string name)
        {
            string mappedName;
            return LocalizationTable.TryGetValue(name, out mappedName) ? mappedName : name;
        }
        #endregion
    }
}
