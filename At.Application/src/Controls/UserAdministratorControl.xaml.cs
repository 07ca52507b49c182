/*
 * Code-behind for a WPF user control that only loads its XAML layout when constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace At.Application.Controls
{
    /// <summary>
    /// Interaction logic for UserAdministratorControl.xaml
    /// </summary>
    public partial class UserAdministratorControl : UserControl
    {
        public UserAdministratorControl()
        {
            // Builds the control's visual tree from the markup.
            InitializeComponent();
        }
    }
}
