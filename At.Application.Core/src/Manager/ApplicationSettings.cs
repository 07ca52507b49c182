/*
 * Gives access to persisted user settings through a lazily created singleton. Each logging,
 * culture and domain setter writes Core.Properties.Settings.Default and saves it at once.
 */
namespace At.Application.Core.Manager
{
    public  class ApplicationSettings
    {
        public static ApplicationSettings _current;

        /// <summary>
        /// Held only in memory on this object and never saved with the other settings.
        /// </summary>
        internal bool FileEncryption
        {
            get;set;
        }

        public static ApplicationSettings Current
        {
            get { return _current ?? (_current = new ApplicationSettings()); }
        }

        /// <summary>
        /// Reads the UI culture; the setter discards its value, so assigning this property changes
        /// nothing.
        /// </summary>
        public string DefaultLanguage
        {
            get { return UiCulture; }
            set
            {
            }
        }

        public bool LogTrace
        {
            get
            {
                return Core.Properties.Settings.Default.LogTrace;
            }
            set
            {
                Core.Properties.Settings.Default.LogTrace = value;
                Core.Properties.Settings.Default.Save();

            }
        }

        public bool LogTransmission
        {
            get
            {
                return Core.Properties.Settings.Default.LogTransmission;
            }
            set
            {
                Core.Properties.Settings.Default.LogTransmission = value;
                Core.Properties.Settings.Default.Save();
            }
        }

        public bool LogExceptions
        {
            get
            {
                return Core.Properties.Settings.Default.LogExceptions;
            }
            set
            {
                Core.Properties.Settings.Default.LogExceptions = value;
                Core.Properties.Settings.Default.Save();
            }
        }
        public string UiCulture
        {
            get
            {
                return Core.Properties.Settings.Default.UICulture;
            }
            set
            {
                Core.Properties.Settings.Default.UICulture = value;
                Core.Properties.Settings.Default.Save();
            } 
        }

        public string Domain
        {
            get { return Core.Properties.Settings.Default.Domain; }
            set
            {
                // An invalid value is ignored without an error, leaving the stored domain
                // unchanged.
                if (ValidateDomain(value))
                {
                    Core.Properties.Settings.Default.Domain = value;
                    Core.Properties.Settings.Default.Save();
                }
                                
            }
        }

        /// <summary>
        /// Private, so instances come only from Current.
        /// </summary>
        private ApplicationSettings()
        {
            
        }

        private bool ValidateDomain(string value)
        {
            System.Uri uriResult;
            return System.Uri.TryCreate("https://" + value + "/Services/AT.AuthorizationService.asmx", System.UriKind.Absolute, out uriResult);
            
        }
    }
}
