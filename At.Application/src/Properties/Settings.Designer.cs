namespace At.Application.Properties
{
    /// <summary>The shell's user settings: theme, side panels, menu, window and logs pane sizes.</summary>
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
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Theme
        {
            get { return ((int)(this["Theme"])); }
            set { this["Theme"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SubContentVisibilites
        {
            get { return ((string)(this["SubContentVisibilites"])); }
            set { this["SubContentVisibilites"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public double ApplicationActualHeight
        {
            get { return ((double)(this["ApplicationActualHeight"])); }
            set { this["ApplicationActualHeight"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1")]
        public double ApplicationActualWidth
        {
            get { return ((double)(this["ApplicationActualWidth"])); }
            set { this["ApplicationActualWidth"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ApplicationWindowState
        {
            get { return ((int)(this["ApplicationWindowState"])); }
            set { this["ApplicationWindowState"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string MenuCollapsed
        {
            get { return ((string)(this["MenuCollapsed"])); }
            set { this["MenuCollapsed"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double LogPlaceActualHeight
        {
            get { return ((double)(this["LogPlaceActualHeight"])); }
            set { this["LogPlaceActualHeight"] = value; }
        }
    }
}
