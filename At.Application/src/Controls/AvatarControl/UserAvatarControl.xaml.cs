/*
 * Menu showing the current user's name and, for users who are not normal users, a manage-users
 * item. It re-renders on every CurrentUserChanged event, and the constructor calls the handler
 * once with null arguments to fill the initial state.
 */
using System;
using At.Application.Core.Manager;
using At.Application.Core.Users;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace At.Application.Controls.AvatarControl
{
    /// <summary>
    /// Interaction logic for UserAvatarControl.xaml
    /// </summary>
    public partial class UserAvatarControl : RadMenu
    {
        public UserAvatarControl(IUserCommand IUserControlSender)
        {
            InitializeComponent();
            this.DataContext = IUserControlSender;
            UserManager.Current.CurrentUserChanged += SetCurrentUserChanged;
            SetCurrentUserChanged(null, null);
        }

        private void SetCurrentUserChanged(object sender, CurrentUserChangedEventArgs e)
        {
            Dispatcher.Invoke((Action)(() =>
            {
                UserNameText.Text = UserManager.Current?.CurrentUser?.Name ?? "Anonim";
                // Visible only when a current user exists and IsNormalUser is false; with no user,
                // IsNormalUser? gives null, which is != false, so the item stays collapsed.
                RmiManageUsers.Visibility = UserManager.Current == null ||  UserManager.Current.CurrentUser?.IsNormalUser != false ? Visibility.Collapsed : Visibility.Visible;

            }));
        }
    }

}
