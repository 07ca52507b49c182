/*
 * Shows an error dialog whose body is a caller-supplied element rather than text. It has an
 * uppercased title in the error brush and an error icon, and only the OK button is left visible.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using At.Application.Manager;
using At.Application.Model.Controls;

namespace At.Application.Controls.Dialogs
{
    public class ErrorContentDialog : DialogBase
    {
        public ErrorContentDialog(string title, FrameworkElement content, string titleOnTop)
            : base(new MessageContentControl())
        {
            // A null title becomes empty, so the check below collapses the title text instead of
            // calling ToUpper on null.
            title = title ?? "";

            if (string.IsNullOrEmpty(title))
                ((MessageContentControl)Control).Title.Visibility = Visibility.Collapsed;
            else
            {
                ((MessageContentControl)Control).Title.Text = title.ToUpper();
                ((MessageContentControl)Control).Title.Foreground = (SolidColorBrush)Resources["NoOkBrush"];
            }

            // A null content leaves the content area as the control created it.
            if (content != null)
                ((MessageContentControl)Control).MessageContent.Content = content;

            ((MessageContentControl)Control).ICon.Source = new ImageSourceConverter().ConvertFromString("pack://application:,,,/At.Application;component/Assets/Images/blad_120x120.png") as ImageSource;
            CancelButton.Visibility = Visibility.Collapsed;
            YesButton.Visibility = Visibility.Collapsed;
            NoButton.Visibility = Visibility.Collapsed;

            // The window title is set only for a non-empty value, so unlike ErrorDialog a missing
            // value does not collapse the top title.
            if (!string.IsNullOrEmpty(titleOnTop))
                SetTitle(titleOnTop);
        }

        public static void Show(string errorTitle, FrameworkElement errorContent, string titleOnTop = null)
        {
            UiHelpers.Invoke(() =>
                  {
                      ErrorContentDialog errorContentDialog = new ErrorContentDialog(errorTitle, errorContent, titleOnTop);
                      ThemesManager.ApplyTheme(errorContentDialog);
                      // The theme is applied before ShowDialog, which blocks until the dialog
                      // closes; nothing about the outcome is returned.
                      errorContentDialog.ShowDialog();
                  }, true, false);
        }
    }
}
