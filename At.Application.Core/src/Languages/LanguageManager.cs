/*
 * Looks up translated strings from the AppLanguage resources in one culture held in a static
 * field. The first read of Current creates the shared instance and sets UiCulture from the
 * application settings, using pl-PL when the setting is empty. The indexer and String both route
 * through Current, and GetString returns the key itself for a missing resource unless asked to
 * throw.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Windows.Markup;
using At.Application.Core.Manager;

namespace At.Application.Core.Languages
{
    /// <summary>
    /// Serves the shell's translated strings (Languages/AppLanguage*.resx: Polish neutral, English, Russian)
    /// in the culture that the settings name.
    /// </summary>
    public class LanguageManager
    {
        private static readonly ResourceManager ResourceManager =
            new ResourceManager("At.Application.Core.Languages.AppLanguage", typeof(LanguageManager).Assembly);

        private static LanguageManager _current;

        /// <summary>
        /// Stays null until set; the getter then falls back to the calling thread's current UI
        /// culture.
        /// </summary>
        private static CultureInfo _uiCulture;

        public static event EventHandler<PropertyChangedEventArgs> PropertyChangedStatic;

        public static LanguageManager Current
        {
            get
            {
                if (_current == null)
                {
                    _current = new LanguageManager();

                    string culture = ApplicationSettings.Current.UiCulture;
                    // Assigning through the setter raises PropertyChangedStatic during this first
                    // access.
                    UiCulture = string.IsNullOrEmpty(culture) ? new CultureInfo("pl-PL") : new CultureInfo(culture);
                }

                return _current;
            }
        }

        public static CultureInfo UiCulture
        {
            get
            {
                if (_uiCulture == null)
                {
                    _uiCulture = Thread.CurrentThread.CurrentUICulture;
                }

                return _uiCulture;
            }
            set
            {
                _uiCulture = value;
                // Static event, so the sender is null; subscribers receive the property name
                // UiCulture.
                PropertyChangedStatic?.Invoke(null, new PropertyChangedEventArgs("UiCulture"));
            }
        }

        public XmlLanguage Language
        {
            get { return XmlLanguage.GetLanguage(UiCulture.Name); }
        }

        public string this[string key]
        {
            get { return Current.GetString(key); }
        }

        public static string String(string resourceKey)
        {
            return Current.GetString(resourceKey);
        }

        public string GetString(string resourceKey, bool throwIfNotExists = false)
        {
            try
            {
                // ResourceManager looks up the culture's resources and falls back through parent
                // cultures to the neutral ones.
                var resource = ResourceManager.GetString(resourceKey, UiCulture);

                if (resource == null)
                {
                    // A null lookup is thrown here and caught just below, so it is handled the
                    // same way as any exception from ResourceManager.
                    throw new Exception(string.Format("{0} \"{1}\"", "Brak zasobu o wybranym kluczu", resourceKey));
                }

                return resource;
            }
            catch (Exception)
            {
                if (throwIfNotExists)
                {
                    throw new Exception(string.Format("{0} \"{1}\"", "Brak zasobu o wybranym kluczu", resourceKey));
                }

                // Without throwIfNotExists, a missing key comes back as the key text itself, so a
                // non-null key never yields null here.
                return resourceKey;
            }
        }
    }
}
