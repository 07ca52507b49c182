/*
 * Hosts one application inside a window and switches its central area between a login screen, the
 * application's main content, a users-management view and a change-password view, driven by
 * UserManager.Current. The constructor picks the first view. After that, CurrentUserChanged swaps
 * between login and application. The manage-users and change-password commands stash the current
 * content in _applicationContent (and, for users, the toolbar) so their close paths can put it
 * back. Content changes go through Dispatcher.Invoke, and UserManager handlers are detached in
 * OnClosed.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using At.Application.Controls.Authorization;
using At.Application.Controls.AvatarControl;
using At.Application.Core.Manager;
using At.Application.Core.Models;
using At.Application.Core.Services;
using At.Application.Core.Users;
using At.Application.Manager;
using At.Application.Model;

namespace At.Application.Controls
{
    public partial class ApplicationContent : Window, IUserCommand
    {
        /// <summary>
        /// Content and toolbar saved while the users or password view temporarily replaces them,
        /// and restored when that view closes.
        /// </summary>
        private UserControl _applicationToolbarContent;
        private UserControl _applicationContent;
        private UserAvatarControl _userAvatar;
        private UsersControl _usersControl;
        private ChangePasswordControl _changePasswordControl;
        private LoginPlace _loginPlace;
        private Model.Themes.Theme _currentTheme = ThemesManager.CurrentTheme;

        private ApplicationMain _applicationMain;

        public ApplicationContent(ApplicationMain applicationMain)
        {
            InitializeComponent();
            if (applicationMain == null)
                throw new ArgumentNullException(nameof(applicationMain));

            if (applicationMain.Main == null)
                throw new ArgumentNullException("Main");

            _applicationMain = applicationMain;
            Title = _applicationMain.Main?.ApplicationSemanticVersion is string version ? $"{_applicationMain.ApplicationName} {version}" : _applicationMain.ApplicationName;
            Background = (System.Windows.Media.Brush)System.Windows.Application.Current.Resources["BackgroundBrush"];

            // Subscribed before the auto-login attempt, so a user change raised during it is not
            // missed.
            if (_applicationMain.Main.RequiresLogin)
                UserManager.Current.CurrentUserChanged += UserManager_CurrentUserChanged;
            // When login is required and auto-login succeeds, the constructor loads nothing
            // itself; only the CurrentUserChanged handler subscribed above can then load the
            // application.
            if (_applicationMain.Main.RequiresLogin && UserManager.Current.CurrentUser == null)
            {
                if (!UserManager.Current.AutoLogin())
                {
                    LoadLoginControl();
                    return;
                }
            }
            else
            {
                LoadApplication();
            }
        }

        /// <summary>
        /// Each property read builds a new RelayCommand; manage-users can run only while the users
        /// view is not already showing.
        /// </summary>
        public ICommand ManageUsersCommand => new GalaSoft.MvvmLight.Command.RelayCommand(OnManageUsersCommand, () => !(GridContentPlace.Content is UsersControl));
        public ICommand LogOutCommand => new GalaSoft.MvvmLight.Command.RelayCommand(OnLogOutCommand);
        public ICommand ChangePasswordCommand => new GalaSoft.MvvmLight.Command.RelayCommand(OnChangePasswordCommand);

        protected override void OnClosing(CancelEventArgs e)
        {
            // The close goes ahead only if the callback reports true; on false the close is
            // cancelled through e.Cancel.
            _applicationMain.Main.ClosingRequest(result =>
            {
                if (result)
                    base.OnClosing(e);
                else
                    e.Cancel = true;
            });
        }

        protected override void OnClosed(EventArgs e)
        {
            // Removing a handler that was never added is harmless, so this also covers windows
            // that did not require login.
            UserManager.Current.CurrentUserChanged -= UserManager_CurrentUserChanged;
            UserManager.Current.ErrorOccured -= OnErrorOccured;
            base.OnClosed(e);
        }

        private void UserManager_CurrentUserChanged(object sender, CurrentUserChangedEventArgs e)
        {
            if (UserManager.Current.CurrentUser == null)
            {
                LoadLoginControl();
                return;
            }
            LoadApplication();
        }

        private void LoadLoginControl()
        {
            // Dispatcher.Invoke runs the swap synchronously on the window's thread, whichever
            // thread raised the user change.
            Dispatcher.Invoke(() =>
            {
                // Any current content that implements IDisposable is disposed before being
                // dropped; the one LoginPlace instance is then reused across logouts.
                DisposableContent(GridContentPlace.Content);
                DisposableContent(AvatarPlace.Content);
                DisposableContent(ToolbarPlace.Content);
                GridContentPlace.Content = null;
                AvatarPlace.Content = null;
                ToolbarPlace.Content = null;
                GridContentPlace.Content = _loginPlace ?? (_loginPlace = new LoginPlace());
            });
        }


        private void DisposableContent(object content)
        {
            if (content is IDisposable disposable)
            {
                disposable.Dispose();
            }
        }


        private void LoadApplication()
            => Dispatcher.Invoke(() =>
            {
                GridContentPlace.Content = null;
                // A new MainContent is built on every load, while the avatar control is created
                // once and reused.
                MainContent mainContent = new MainContent(_applicationMain, ToolbarPlace);
                GridContentPlace.Content = mainContent;
                if (_applicationMain.Main.RequiresLogin)
                {
                    UserAvatarControl userAvatar = _userAvatar ?? (_userAvatar = new UserAvatarControl(this));
                    if (AvatarPlace.Content != userAvatar)
                    {
                        System.Windows.Media.Brush currentTheme = (System.Windows.Media.Brush)System.Windows.Application.Current.Resources["ToolBarBrush"];
                        userAvatar.Background = currentTheme;
                        AvatarPlace.Background = currentTheme;
                        AvatarPlace.Content = userAvatar;
                    }
                    // Removing before adding keeps exactly one ErrorOccured subscription however
                    // many times the application is reloaded.
                    UserManager.Current.ErrorOccured -= OnErrorOccured;
                    UserManager.Current.ErrorOccured += OnErrorOccured;
                }
            });


        private void OnErrorOccured(object sender, WebServiceExceptionEventArgs e)
        {
            DialogManagerBase.Current.ShowAlert(e.Message, Core.Languages.LanguageManager.String("Error"));
        }

        private void OnManageUsersCommand()
        {
            // Re-checks the guard, so a stale command instance cannot open the users view over
            // itself.
            if (!ManageUsersCommand.CanExecute(null))
                return;

            _applicationContent = GridContentPlace.Content as UserControl;
            _applicationToolbarContent = ToolbarPlace.Content as UserControl;
            // _userAvatar is set only by LoadApplication when login is required, so this path
            // relies on that state.
            _userAvatar.Visibility = Visibility.Collapsed;
            if (_usersControl == null)
            {
                _usersControl = new UsersControl();
            }

            _usersControl = new UsersControl();
            var uc = _usersControl.GetToolbar();
            uc.Margin = new Thickness(20);
            ToolbarPlace.Content = uc;
            GridContentPlace.Content = _usersControl;
            // Unsubscribing first prevents duplicate ClosingRequest handlers on the same control.
            _usersControl.ClosingRequest -= UsersControl_ClosingRequest;
            _usersControl.ClosingRequest += UsersControl_ClosingRequest;

        }

        private void UsersControl_ClosingRequest()
        {
            // Detaches itself so the closed users control no longer calls back, then restores the
            // avatar, toolbar and content saved when it opened.
            _usersControl.ClosingRequest -= UsersControl_ClosingRequest;
            _userAvatar.Visibility = Visibility.Visible;
            ToolbarPlace.Content = _applicationToolbarContent;
            GridContentPlace.Content = _applicationContent;
        }

        private void OnLogOutCommand() => UserManager.Current.LogoutCurrentUser(null);

        private void OnChangePasswordCommand()
        {
            _applicationContent = GridContentPlace.Content as UserControl;
            // Unlike the users view, this view hides the avatar and toolbar instead of replacing
            // the toolbar.
            AvatarPlace.Visibility = ToolbarPlace.Visibility = Visibility.Collapsed;

            if (_changePasswordControl == null)
            {
                // Created once; its close command restores whatever content was saved on the most
                // recent open and shows the hidden places again.
                _changePasswordControl = new ChangePasswordControl
                {
                    CloseCommand = new GalaSoft.MvvmLight.Command.RelayCommand(() =>
                        {
                            GridContentPlace.Content = _applicationContent;
                            AvatarPlace.Visibility = ToolbarPlace.Visibility = Visibility.Visible;
                        })
                };
            }
            GridContentPlace.Content = _changePasswordControl;
        }
    }
}
