/*
 * Code-behind for a WPF window whose constructor only builds its layout from the XAML markup; it
 * holds no state or logic.
 */
using System.Windows;
using System.Windows.Controls;
using System.Security.Principal;
using At.Application.Model;
using At.Application.Core;
using System.Windows.Threading;

using Telerik.Windows.Data;


namespace At.Application.Controls
{
    /// <summary>
    /// Interaction logic for TestWindow.xaml
    /// </summary>
    public partial class TestWindow : Window
    {
        public TestWindow()
        {
            // Must run first, since named elements from the markup stay null until it runs.
            InitializeComponent();
        }
    }
}
