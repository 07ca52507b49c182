/*
 * Side panel for logs: the constructor sets a new SideLogsViewModel as DataContext and names the
 * control, and OnDispose calls the view model's Cleanup. It also handles key input on the
 * start-reading text box so that only digit keys get through, and it selects all of that box's
 * text when the box gains focus.
 */
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.ViewModels;
using At.Application.Model;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace At.Application.Elf2Serwis.Controls.ToolBars
{
    /// <summary>
    /// Interaction logic for SideLogsControl.xaml
    /// </summary>
    public partial class SideLogsControl : SubContent
    {
        internal SideLogsViewModel ViewModel
        {
            // The "as" cast yields null if DataContext holds another type, which is why OnDispose
            // checks for null.
            get { return this.DataContext as SideLogsViewModel; }
            private set { this.DataContext = value; }
        }
        public override string Title
        {
            get
            {
                return LanguageManager.Current.GetString("Logs_Title");
            }
        }

        public SideLogsControl()
        {
            InitializeComponent();
            this.DataContext = new SideLogsViewModel();
            this.Name = "SideLogsControl";
        }
        

        protected override void OnDispose()
        {
            if (this.ViewModel != null)
                this.ViewModel.Cleanup();
        }
        public static bool IsKeyADigit(Key key)
        {
            // Both the top-row and the numpad digit ranges are accepted. Example: Key.D7 and
            // Key.NumPad3 return true, and Key.A returns false.
            return ((key >= Key.D0 && key <= Key.D9) || (key >= Key.NumPad0 && key <= Key.NumPad9));
        }

        private void txtBoxStartReadingValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (!IsKeyADigit(e.Key))
            {
                // Marking a non-digit key as handled stops further processing of that key by the
                // text box.
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Selecting everything on focus means the first digit typed replaces the old value.
        /// </summary>
        private void txtBoxStartReadingValue_GotFocus(object sender, RoutedEventArgs e)
        {
            (sender as System.Windows.Controls.TextBox).SelectAll();
        }
    }
}
