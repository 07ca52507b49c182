/*
 * Start-up picker that lists the available applications and the theme types. Picking a theme
 * applies it to the whole WPF application straight away, and the Go button hands the chosen
 * application to ConntentManagerBase.Current.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using At.Application.Core.Manager;
using At.Application.Core.Models;
using At.Application.Manager;
using At.Application.Model.Themes;

namespace At.Application.Controls
{
    public partial class ApplicationsListControl : UserControl
    {
        public ApplicationsListControl(ApplicationMain[] applicationsMain)
        {
            InitializeComponent();

            BoxThemesSelection.DisplayMemberPath = "Description";
            BoxThemesSelection.SelectedValuePath = "value";
            // Each theme enum value becomes an anonymous item whose Description comes from its
            // DescriptionAttribute, and SelectedValuePath "value" matches that lower-case property
            // name.
            BoxThemesSelection.ItemsSource = Enum.GetValues(typeof(ThemesTypes)).Cast<Enum>().Select(value =>
                {
                    var attribute = value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false).SingleOrDefault() as System.ComponentModel.DescriptionAttribute;
                    return new { value, Description = attribute.Description };
                }).OrderBy(item => item.value)
                .ToList();

            BoxThemesSelection.SelectedIndex = 0;

            BoxApplication.ItemsSource = applicationsMain;
            if (applicationsMain.Any())
                BoxApplication.SelectedItem = applicationsMain.First();
        }

        private void GoButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Disabled before SetMain so repeated clicks cannot start the selected application
            // twice.
            GoButton.IsEnabled = false;
            if (BoxApplication.SelectedItem is ApplicationMain applicationMain)
                ConntentManagerBase.Current.SetMain(applicationMain);

        }

        private void BoxThemesSelection_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (BoxThemesSelection.SelectedValue is ThemesTypes themes)
            {
                // Looks up the theme object whose Type matches the chosen enum value.
                var theme = ThemesManager.AvailableThemes.FirstOrDefault(f => f.Type == themes);
                ThemesManager.ApplyTheme(System.Windows.Application.Current, theme);
            }
        }
    }
}
