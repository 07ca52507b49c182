/*
 * Holds the resource manager and the culture that LanguageManager uses to look up texts.
 */
using System.Globalization;
using System.Resources;

namespace At.Application.Elf2Serwis.Languages
{
    /// <summary>The plug-in's texts (AppLanguage.resx: Polish, with English and Russian satellites).</summary>
    internal static class AppLanguage
    {
        private static ResourceManager _resourceManager;

        /// <summary>
        /// Created on first access and cached. The base name must match the embedded resource name.
        /// </summary>
        internal static ResourceManager ResourceManager =>
            _resourceManager ?? (_resourceManager = new ResourceManager("At.Application.Elf2Serwis.Languages.AppLanguage", typeof(AppLanguage).Assembly));

        /// <summary>
        /// Null until LanguageManager sets it or falls back to the thread's culture.
        /// </summary>
        internal static CultureInfo Culture { get; set; }
    }
}
