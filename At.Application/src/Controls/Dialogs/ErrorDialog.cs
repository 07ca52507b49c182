/*
 * Shows text error messages in a modal dialog with an uppercased title in the error brush, an
 * error icon, and a body in which literal backslash-n sequences become line breaks. The static
 * Show overloads cover several cases: display without waiting, an OK/Cancel choice returned as a
 * bool, a chosen set of standard buttons reported through a callback, and arbitrary text buttons
 * reported as a zero-based index. Each overload builds the dialog, applies the theme and shows it
 * modally inside a UiHelpers call. The text-button overload uses a private constructor that goes
 * through DialogBase's button-generating constructor.
 */
using System;
using System.Linq;
using System.Media;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using At.Application.Manager;
using At.Application.Model.Controls;

namespace At.Application.Controls.Dialogs
{
    public class ErrorDialog : DialogBase
    {
        public ErrorDialog(string errorTitle, string errorText, string titleOnTop = null)
            : base(new MessageControl())
        {
            errorTitle = errorTitle ?? "";
            // Nulls become empty strings, so the emptiness checks below collapse the title or body
            // instead of failing in ToUpper or Replace.
            errorText = errorText ?? "";

            if (string.IsNullOrEmpty(errorTitle))
                ((MessageControl)Control).Title.Visibility = Visibility.Collapsed;
            else
            {
                ((MessageControl)Control).Title.Text = errorTitle.ToUpper();
                ((MessageControl)Control).Title.Foreground = (SolidColorBrush)Resources["NoOkBrush"];
            }

            ((MessageControl)Control).ICon.Source = new ImageSourceConverter().ConvertFromString("pack://application:,,,/At.Application;component/Assets/Images/blad_120x120.png") as ImageSource;
            if (string.IsNullOrEmpty(errorText))
                ((MessageControl)Control).BodyText.Visibility = Visibility.Collapsed;
            else
                ((MessageControl)Control).BodyText.Text = errorText.Replace("\\n", Environment.NewLine);

            // Only OK stays visible by default; the Show overloads make the others visible as
            // needed.
            CancelButton.Visibility = Visibility.Collapsed;
            YesButton.Visibility = Visibility.Collapsed;
            NoButton.Visibility = Visibility.Collapsed;

            // Called even when titleOnTop is null, in which case SetTitle collapses the top title.
            SetTitle(titleOnTop);

            Loaded += delegate(object sender, RoutedEventArgs args)
            {
                // The exclamation sound starts on a task once the window has loaded.
                Task.Factory.StartNew(delegate { SystemSounds.Exclamation.Play(); });
            };
        }

        public static void Show(string errorTitle, string errorText, string titleOnTop = null)
        {
            try
            {
                // BeginInvoke queues the dialog and returns at once, so the empty catch only
                // covers exceptions from the queuing call, not from building or showing the
                // dialog.
                UiHelpers.BeginInvoke(delegate
                {
                    ErrorDialog errorDialog = new ErrorDialog(errorTitle, errorText, titleOnTop);
                    ThemesManager.ApplyTheme(errorDialog);
                    errorDialog.ShowDialog();
                });
            }
            catch (Exception)
            {
            }
        }


        public static bool Show(string title, string text, string okText, string cancelText, string titleOnTop = null)
        {
            return UiHelpers.Invoke(
                                delegate
                                {
                                    ErrorDialog errorDialog = new ErrorDialog(title, text, titleOnTop);
                                    if (!string.IsNullOrEmpty(okText))
                                        (errorDialog.OkButton).Content = okText;
                                    if (!string.IsNullOrEmpty(cancelText))
                                    {
                                        // When a cancel text is given, Cancel is shown and OK
                                        // stops being the default button, so Enter no longer picks
                                        // OK.
                                        errorDialog.CancelButton.Visibility = Visibility.Visible;
                                        (errorDialog.CancelButton).Content = cancelText;
                                        errorDialog.OkButton.IsDefault = false;
                                    }

                                    ThemesManager.ApplyTheme(errorDialog);
                                    // True only when OK closes the dialog; Cancel or a null
                                    // DialogResult both yield false.
                                    return errorDialog.ShowDialog() ?? false;
                                });


        }


        public static void Show(string message, string caption, MessageBoxResult[] buttonsRequired, Action<MessageBoxResult> resultCallback)
        {
            UiHelpers.Invoke(delegate
            {
                // Each fixed button is shown only if its value is in buttonsRequired, which must
                // not be null. For {Yes, No} only those two appear, and clicking No passes
                // MessageBoxResult.No to the callback.
                ErrorDialog dialog = new ErrorDialog(caption, message)
                {
                    CancelButton = { Visibility = buttonsRequired.Any(b => b.Equals(MessageBoxResult.Cancel)) ? Visibility.Visible : Visibility.Collapsed },
                    YesButton = { Visibility = buttonsRequired.Any(b => b.Equals(MessageBoxResult.Yes)) ? Visibility.Visible : Visibility.Collapsed },
                    NoButton = { Visibility = buttonsRequired.Any(b => b.Equals(MessageBoxResult.No)) ? Visibility.Visible : Visibility.Collapsed },
                    OkButton = { Visibility = buttonsRequired.Any(b => b.Equals(MessageBoxResult.OK)) ? Visibility.Visible : Visibility.Collapsed }
                };

                ThemesManager.ApplyTheme(dialog);

                dialog.ShowDialog();
                // Runs after the modal dialog closes; Result stays None if no fixed button was
                // used.
                resultCallback?.Invoke(dialog.Result);
            }, true, false);
        }

        public static int Show(string errorTitle, string errorText, string[] buttonsText)
        {
            return UiHelpers.Invoke(delegate
            {
                ErrorDialog errorDialog = new ErrorDialog(errorTitle, errorText, buttonsText);
                ThemesManager.ApplyTheme(errorDialog);
                errorDialog.ShowDialog();
                // -1 when the dialog closed without any generated button being clicked.
                return errorDialog.ResultIndex;
            });
        }

        /// <summary>
        /// Unlike the public constructor, it leaves the fixed buttons' visibility unchanged, sets
        /// no window title and plays no sound.
        /// </summary>
        private ErrorDialog(string errorTitle, string errorText, string[] buttonsText)
            : base(new MessageControl(), buttonsText)
        {
            errorTitle = errorTitle ?? "";
            errorText = errorText ?? "";

            if (string.IsNullOrEmpty(errorTitle))
                ((MessageControl)Control).Title.Visibility = Visibility.Collapsed;
            else
            {
                ((MessageControl)Control).Title.Text = errorTitle.ToUpper();
                ((MessageControl)Control).Title.Foreground = (SolidColorBrush)Resources["NoOkBrush"];
            }

            ((MessageControl)Control).ICon.Source = new ImageSourceConverter().ConvertFromString("pack://application:,,,/At.Application;component/Assets/Images/blad_120x120.png") as ImageSource;
            if (string.IsNullOrEmpty(errorText))
                ((MessageControl)Control).BodyText.Visibility = Visibility.Collapsed;
            else
                ((MessageControl)Control).BodyText.Text = errorText.Replace("\\n", Environment.NewLine);
        }
    }
}
