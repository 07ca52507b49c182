/*
 * Code-behind of the change-password form: it makes its own view model and, whenever any of the
 * three password boxes changes, copies all three passwords into it.
 */
using System.Windows;
using At.Application.Controls.Authorization.ViewModels;

namespace At.Application.Controls.Authorization
{
    /// <summary>The change-password form (ChangePasswordControl); the typed passwords go to its view model.</summary>
    public partial class ChangePasswordView
    {
        public ChangePasswordView()
        {
            InitializeComponent();
            DataContext = new ChangePasswordWindowViewModel();
        }

        /// <summary>
        /// PasswordBox.Password cannot be bound, so this shared handler pushes the values by hand.
        /// </summary>
        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            var viewModel = (ChangePasswordWindowViewModel)DataContext;
            viewModel.OldPassword = OldPasswordBox.Password;
            viewModel.NewPassword = NewPasswordBox.Password;
            viewModel.NewPassword2 = NewPassword2Box.Password;
        }
    }
}
