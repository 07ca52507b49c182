/*
 * Shows the users administration bound to the shared UsersControlViewModel.Current, and hands its
 * toolbar, taken from the control's resources, to the hosting window.
 */
using System.Windows;
using At.Application.Controls.Authorization.ViewModels;
using At.Application.Model;

namespace At.Application.Controls.Authorization
{
    /// <summary>The users administration: the list of users and, in the window's toolbar, its commands.</summary>
    public partial class UsersControl
    {
        public event VoidEventHandler ClosingRequest;

        public UsersControl()
        {
            InitializeComponent();
            DataContext = UsersControlViewModel.Current;
        }

        public FrameworkElement GetToolbar()
        {
            // A resource is outside the visual tree and inherits no DataContext, so it is set here
            // explicitly.
            var toolbar = (FrameworkElement)Resources["Toolbar"];
            toolbar.DataContext = DataContext;
            return toolbar;
        }

        private void OnBackClick(object sender, RoutedEventArgs e) => ClosingRequest?.Invoke();
    }
}
