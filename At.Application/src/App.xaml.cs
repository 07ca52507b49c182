using System.Windows;
using At.Application.Manager;
using Telerik.Windows.Controls;

namespace At.Application
{
    /// <summary>
    /// The shell's start: keeps the command line (GUID=… picks the plug-in), puts the grid strings
    /// through the shell's languages and applies the saved theme, then opens MainWindow.
    /// </summary>
    public partial class App : System.Windows.Application
    {
        public static string[] Args { get; private set; } = new string[0];

        private void App_OnStartup(object sender, StartupEventArgs e)
        {
            Args = e.Args;
            LocalizationManager.Manager = new CustomLocalizationManager();
            ThemesManager.ApplyTheme(ThemesManager.CurrentTheme);
            new MainWindow().Show();
        }
    }
}
