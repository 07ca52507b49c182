using System.Windows;

namespace At.Application.Controls.Authorization
{
    /// <summary>The window in which the users administration edits one user.</summary>
    public class AuthorizationDialog : Window
    {
        public AuthorizationDialog()
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ResizeMode = ResizeMode.NoResize;
        }
    }
}
