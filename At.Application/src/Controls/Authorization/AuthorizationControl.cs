/*
 * Hosts the login-related sub-controls and routes their view-model events to the login view
 * model's CurrentControl, which picks the visible sub-control. Every cancel event, and the
 * password-reminder's WebOperationFinished, returns to Login through OnCancelled. A validated
 * licence switches to AddSupervisor and swaps in a fresh supervisor view model built from the
 * licence key. Both handlers marshal onto the control's dispatcher with Dispatcher.Invoke before
 * touching any view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using At.Application.Controls.Authorization.ViewModels;
using At.Application.Model;

namespace At.Application.Controls.Authorization
{
    /// <summary>
    /// Interaction logic for AuthorizationControl.xaml
    /// </summary>
    internal partial class AuthorizationControl : UserControl
    {
        public AuthorizationControl()
        {
            this.InitializeComponent();
            // Each DataContext is cast with as, so a child without an ICancelViewModel is skipped
            // inside HandleCancel rather than throwing.
            HandleCancel(CannotLoginControl.DataContext as ICancelViewModel);
            HandleCancel(PasswordRemindControl.DataContext as ICancelViewModel);
            HandleCancel(LicenceControl.DataContext as ICancelViewModel);
            HandleCancel(AddSupervisorControl.DataContext as ICancelViewModel);
            PasswordRemindControlViewModel passviewModel = PasswordRemindControl.DataContext as PasswordRemindControlViewModel;
            if (passviewModel != null)
            {
                // Removing before adding keeps a single subscription; removing a handler that was
                // never attached does nothing.
                passviewModel.WebOperationFinished -= OnCancelled;
                passviewModel.WebOperationFinished += OnCancelled;
            }

            LicenceControlViewModel viewModel = LicenceControl.DataContext as LicenceControlViewModel;
            if (viewModel == null)
                return;
            viewModel.LicenceIsValidated -= LicenceIsValidated;
            viewModel.LicenceIsValidated += LicenceIsValidated;
        }

        /// <summary>
        /// PasswordBox.Password is not a dependency property and cannot be bound, so both password
        /// fields are copied into the supervisor command by hand on every change.
        /// </summary>
        private void SupervisorPassword1_Changed(object sender, RoutedEventArgs e)
        {
            if (AddSupervisorControl.DataContext is AddSupervisorViewModel viewModel)
                viewModel.AddSupervisorCommand.Password1 = ((PasswordBox)sender).Password;
        }

        private void SupervisorPassword2_Changed(object sender, RoutedEventArgs e)
        {
            if (AddSupervisorControl.DataContext is AddSupervisorViewModel viewModel)
                viewModel.AddSupervisorCommand.Password2 = ((PasswordBox)sender).Password;
        }

        /// <summary>
        /// Subscribes OnCancelled once per view model; null is ignored so callers can pass failed
        /// casts directly.
        /// </summary>
        private void HandleCancel(ICancelViewModel viewModel)
        {
            if (viewModel == null)
                return;
            viewModel.Cancelled -= OnCancelled;
            viewModel.Cancelled += OnCancelled;
        }

        private void OnCancelled()
        {
            Dispatcher.Invoke((Action)(() =>
            {
                LogInControlViewModel viewModel = LoginControl.DataContext as LogInControlViewModel;
                if (viewModel == null)
                    return;
                viewModel.CurrentControl = AuthorizationControls.Login;
            }));
        }

        private void LicenceIsValidated()
        {
            // The screen switches to AddSupervisor before the licence is checked. If the licence
            // text is not a Guid, e.g. "abc", TryParse fails and the previous supervisor view
            // model stays in place.
            Dispatcher.Invoke((Action)(() =>
            {
                LogInControlViewModel viewModel = LoginControl.DataContext as LogInControlViewModel;
                if (viewModel != null)
                    viewModel.CurrentControl = AuthorizationControls.AddSupervisor;
                LicenceControlViewModel vm = LicenceControl.DataContext as LicenceControlViewModel;
                Guid licenceKey;
                if (vm == null || !Guid.TryParse(vm.LicenceCheckCommand.Licence, out licenceKey))
                    return;
                // The old view model's Cancelled handler is detached so the replaced instance no
                // longer drives navigation; the new one is subscribed before it becomes the
                // DataContext.
                var cv = AddSupervisorControl.DataContext as ICancelViewModel;
                if (cv != null)
                    cv.Cancelled -= OnCancelled;
                AddSupervisorViewModel ds = new AddSupervisorViewModel(licenceKey);
                HandleCancel(ds);
                AddSupervisorControl.DataContext = ds;
            }));
        }

    }
}
