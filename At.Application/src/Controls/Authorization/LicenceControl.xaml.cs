/*
 * Code-behind for a licence view whose data context is a LicenceControlViewModel; it refreshes
 * bindings on visibility changes and clears the view model's error on edits.
 */
using System.Windows;
using System.Windows.Controls;

using At.Application.Controls.Authorization.ViewModels;

namespace At.Application.Controls.Authorization
{
    internal partial class LicenceControl : UserControl
    {
        public LicenceControl()
        {
            this.InitializeComponent();
        }

        private LicenceControlViewModel _vm { get { return this.DataContext as LicenceControlViewModel; } }

        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Setting null and back makes every binding re-read its values when visibility
            // changes.
            object tmp = this.DataContext;
            this.DataContext = null;
            this.DataContext = tmp;
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_vm != null)
            {
                // Any edit in a hooked text box clears the shown error.
                _vm.Error = null;
            }
        }
    }
}
