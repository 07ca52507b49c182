/*
 * Wraps the application's user settings in a lazily created singleton whose properties read
 * Properties.Settings.Default and save the whole store on every assignment.
 */
using System.Windows;
using At.Application.Properties;

namespace At.Application.Settings
{
    public class AtSetting
    {
        private static AtSetting _current;

        public static AtSetting Current
        {
            get
            {
                // Created on first access; the constructor is private, so Current is the only way
                // to get an instance.
                return _current ?? (_current = new AtSetting());
            }
        }

        /// <summary>
        /// ThemesManager reads 1 as Light, 0 as Dark and any other value as its first theme.
        /// </summary>
        public int Theme
        {
            get { return Properties.Settings.Default.Theme; }
            set
            {
                Properties.Settings.Default.Theme = value;
                Properties.Settings.Default.Save();
            }
        }
        public string SubContentVisibilites
        {
            get { return Properties.Settings.Default.SubContentVisibilites; }
            set
            {
                Properties.Settings.Default.SubContentVisibilites = value;
                Properties.Settings.Default.Save();
            }
        }
        public double ApplicationActualHeight
        {
            get { return Properties.Settings.Default.ApplicationActualHeight; }
            set
            {
                Properties.Settings.Default.ApplicationActualHeight = value;
                // Because each set saves, every debounced resize from ApplicationUserSize writes
                // the store twice, once for height and once for width.
                Properties.Settings.Default.Save();
            }
        }
        public double ApplicationActualWidth
        {
            get { return Properties.Settings.Default.ApplicationActualWidth; }
            set
            {
                Properties.Settings.Default.ApplicationActualWidth = value;
                Properties.Settings.Default.Save();
            }
        }
        public WindowState ApplicationWindowState
        {
            // Stored as an int and cast back to WindowState on read.
            get { return (WindowState)Properties.Settings.Default.ApplicationWindowState; }
            set
            {
                Properties.Settings.Default.ApplicationWindowState = (int)value;
                Properties.Settings.Default.Save();
            }
        }
        
        public string MenuCollapsed
        {
            get { return Properties.Settings.Default.MenuCollapsed; }
            set
            {
                Properties.Settings.Default.MenuCollapsed = value;
                Properties.Settings.Default.Save();
            }
        }

        private AtSetting()
        {
        }
    }
}
