namespace At.Application.Core.Properties
{
    /// <summary>The shell core's user settings (log switches, language, the services' domain).</summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LogTrace
        {
            get { return ((bool)(this["LogTrace"])); }
            set { this["LogTrace"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LogTransmission
        {
            get { return ((bool)(this["LogTransmission"])); }
            set { this["LogTransmission"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LogExceptions
        {
            get { return ((bool)(this["LogExceptions"])); }
            set { this["LogExceptions"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("pl-PL")]
        public string UICulture
        {
            get { return ((string)(this["UICulture"])); }
            set { this["UICulture"] = value; }
        }

        /// <summary>The host (and port) of the authorization, users and log services; this machine by default.</summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("localhost")]
        public string Domain
        {
            get { return ((string)(this["Domain"])); }
            set { this["Domain"] = value; }
        }
    }
}
