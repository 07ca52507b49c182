/*
 * Shows a question dialog whose body is a caller-supplied element, with an uppercased title in the
 * info brush and a question icon. The constructor leaves only OK visible. Show then makes visible
 * exactly the standard buttons listed in buttonsRequired and shows the dialog modally. It reports
 * the clicked MessageBoxResult both to the optional callback and as its return value.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using At.Application.Manager;
using At.Application.Model.Controls;

namespace At.Application.Controls.Dialogs
{
    public class QuestionContentDialog : DialogBase
    {
        public QuestionContentDialog(string title, FrameworkElement content, string titleOnTop)
            : base(new MessageContentControl())
        {
            // A null title is treated as empty, which collapses the title text rather than failing
            // in ToUpper.
            title = title ?? "";

            if (string.IsNullOrEmpty(title))
                ((MessageContentControl)Control).Title.Visibility = Visibility.Collapsed;
            else
            {
                ((MessageContentControl)Control).Title.Text = title.ToUpper();
                ((MessageContentControl)Control).Title.Foreground = (SolidColorBrush)Resources["InfoBrush"];
            }

            if (content != null)
                ((MessageContentControl)Control).MessageContent.Content = content;

            ((MessageContentControl)Control).ICon.Source = new ImageSourceConverter().ConvertFromString("pack://application:,,,/At.Application;component/Assets/Images/pytanie_120x120.png") as ImageSource;

            CancelButton.Visibility = Visibility.Collapsed;
            YesButton.Visibility = Visibility.Collapsed;
            NoButton.Visibility = Visibility.Collapsed;

            // The window title is set only for a non-empty value, so a missing one leaves the top
            // title as initialized.
            if (!string.IsNullOrEmpty(titleOnTop))
                SetTitle(titleOnTop);
        }

        public static MessageBoxResult Show(string caption, FrameworkElement Content, MessageBoxResult[] buttonsRequired, Action<MessageBoxResult> resultCallback, string titleOnTop = null)
        {
            return UiHelpers.Invoke(delegate
            {
                // buttonsRequired must not be null, and an empty array collapses all four fixed
                // buttons. For {OK, Cancel} those two are shown and Yes and No are hidden.
                QuestionContentDialog dialog = new QuestionContentDialog(caption, Content, titleOnTop)
                {
                    CancelButton = { Visibility = buttonsRequired.Any(b => b.Equals(MessageBoxResult.Cancel)) ? Visibility.Visible : Visibility.Collapsed },
                    YesButton = { Visibility = buttonsRequired.Any(b => b.Equals(MessageBoxResult.Yes)) ? Visibility.Visible : Visibility.Collapsed },
                    NoButton = { Visibility = buttonsRequired.Any(b => b.Equals(MessageBoxResult.No)) ? Visibility.Visible : Visibility.Collapsed },
                    OkButton = { Visibility = buttonsRequired.Any(b => b.Equals(MessageBoxResult.OK)) ? Visibility.Visible : Visibility.Collapsed }
                };

                ThemesManager.ApplyTheme(dialog);

                dialog.ShowDialog();
                resultCallback?.Invoke(dialog.Result);
                // None when the dialog closes without a fixed button; the callback receives the
                // same value before it is returned.
                return dialog.Result;
            });
        }
    }
}
