/*
 * Code-behind for one application's permission row: a check box grants or denies the app, a combo
 * picks a profile and an up-down sets the session duration. Initial enabled states come from the
 * bound PermissionsProfileInfoView when the control loads; the check box handlers then keep them
 * in step, and the public properties read the current choices back.
 */
using System.Windows;
using At.Application.Core.Languages;
using At.Application.Core.Manager;
using At.Application.Controls.Authorization.ViewModels;

namespace At.Application.Controls.Authorization
{
    /// <summary>
    /// Interaction logic for PermissionControl.xaml
    /// </summary>
    public partial class PermissionControl
    {
        public string AppName
        {
            get { return TbAppName.Text; }
        }

        public string PermissionProfile
        {
            get
            {
                // A denied app reports no profile, even if the combo still holds a selection.
                if (!OnOff)
                    return null;
                return (string)ProfilesCombo.SelectedItem;
            }
        }

        /// <summary>
        /// An indeterminate (null) check state counts as off.
        /// </summary>
        public bool OnOff => SwitchOnCBox.IsChecked.GetValueOrDefault();

        /// <summary>
        /// Reads the up-down's nullable value and narrows it to byte, so the up-down must hold a
        /// value when this is read.
        /// </summary>
        public byte SessionDuration => (byte)SessionDurationUpDown.Value.Value;

        public PermissionControl()
        {
            InitializeComponent();
            // DataContext is read on Loaded, once the bound view is in place.
            Loaded += (o, e) =>
            {
                ProfilesCombo.IsEnabled = _ppiv.AppHasProfiles && _ppiv.CanUseApp;
                SessionDurationUpDown.IsEnabled = _ppiv.CanUseApp;
                SwitchOnCBox.Content = LanguageManager.Current.GetString(_ppiv.CanUseApp ? "AppAllowed" : "AppNotAllowed", false);
            };
        }

        /// <summary>
        /// Recomputed on each access; null when the DataContext is not a
        /// PermissionsProfileInfoView.
        /// </summary>
        private PermissionsProfileInfoView _ppiv => DataContext as PermissionsProfileInfoView;

        private void SwitchOnCBox_Checked(object sender, RoutedEventArgs e)
        {
            ProfilesCombo.IsEnabled = _ppiv.AppHasProfiles;
            // Turning the app on with nothing chosen selects the first profile, so
            // PermissionProfile is not null while allowed.
            if (ProfilesCombo.SelectedItem == null)
                ProfilesCombo.SelectedIndex = 0;
            SessionDurationUpDown.IsEnabled = true;
            SwitchOnCBox.Content = LanguageManager.Current.GetString("AppAllowed", false);
        }

        private void SwitchOnCBox_Unchecked(object sender, RoutedEventArgs e)
        {
            // Clearing the selection means re-enabling later starts again from the first profile.
            ProfilesCombo.SelectedIndex = -1;
            ProfilesCombo.IsEnabled = false;
            SessionDurationUpDown.IsEnabled = false;
            SwitchOnCBox.Content = LanguageManager.Current.GetString("AppNotAllowed", false);
        }
    }
}
