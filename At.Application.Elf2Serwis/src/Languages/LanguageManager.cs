/*
 * Serves localised strings from AppLanguage through a lazily created singleton. The first access
 * to Current sets the UI culture from the saved setting, defaulting to pl-PL, and every lookup
 * uses that culture. A missing key comes back as the key itself, unless the caller asks for an
 * exception.
 */
namespace At.Application.Elf2Serwis.Languages
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Threading;
    using System.Windows.Markup;
    using AT.Protocols.Pt012018;

    public class LanguageManager
    {
        private static LanguageManager _current;

        /// <summary>
        /// A static event raised with a null sender whenever UiCulture is set, so listeners on the
        /// static property can refresh.
        /// </summary>
        public static event EventHandler<PropertyChangedEventArgs> PropertyChangedStatic;

        public static LanguageManager Current
        {
            get
            {
                if (_current == null)
                {
                    _current = new LanguageManager();

                    string culture = Properties.Settings.Default.DefaultLanguage;
                    // Setting the culture here also raises PropertyChangedStatic on the first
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
                // If no culture has been set yet, the thread's current UI culture is stored and
                // used from then on.
                if (AppLanguage.Culture == null)
                {
                    AppLanguage.Culture = Thread.CurrentThread.CurrentUICulture;
                }

                return AppLanguage.Culture;
            }
            set
            {
                AppLanguage.Culture = value;
                PropertyChangedStatic?.Invoke(null, new PropertyChangedEventArgs("UiCulture"));
            }
        }

        public XmlLanguage Language
        {
            get { return XmlLanguage.GetLanguage(UiCulture.Name); }
        }

        /// <summary>
        /// The indexer lets bindings look texts up by key. It always goes through Current, not
        /// through this instance.
        /// </summary>
        public string this[string key]
        {
            get { return Current.GetString(key); }
        }

        public static string String(string resourceKey)
        {
            return Current.GetString(resourceKey);
        }

        public static string String(ErrorCodes errorCodes)
        {
            var resourceKey = string.Format("ErrorCodes_{0}", errorCodes);
            var resource = Current.GetString(resourceKey);

            // A failed lookup returns the key itself, so comparing the result with the key detects
            // a missing text. An error code without an ErrorCodes_ entry therefore gets the
            // unknown-error text.
            return string.IsNullOrEmpty(resource) || resource == resourceKey ? Current.GetString("ErrorCodes_UnknowError") : resource;
        }

        public string GetString(string resourceKey, bool throwIfNotExists = false)
        {
            try
            {
                var resource = AppLanguage.ResourceManager.GetString(resourceKey, UiCulture);

                if (resource == null)
                {
                    throw new Exception(string.Format("{0} \"{1}\"", "Brak zasobu o wybranym kluczu", resourceKey));
                }

                return resource;
            }
            catch (Exception)
            {
               // A null result and any exception from the ResourceManager both end here. When
               // throwing is requested, a new exception is built and the original one is not kept.
               if (throwIfNotExists)
                {
                    throw new Exception(string.Format("{0} \"{1}\"", "Brak zasobu o wybranym kluczu", resourceKey));
                }

                return resourceKey;
            }
        }

        /// <summary>
        /// Unlike the static String(ErrorCodes), an unknown code here returns the key itself, not
        /// the unknown-error text.
        /// </summary>
        public string GetString(ErrorCodes errorCodes)
        {
            var resourceKey = string.Format("ErrorCodes_{0}", errorCodes);

            return GetString(resourceKey);
        }
    }
}
