/*
 * Question message box built on DialogBase with a MessageControl body and a question icon. By
 * default only Yes and No are shown; the last Show overload instead shows exactly the buttons
 * listed in an array and reports the dialog's Result. Every overload builds the dialog inside
 * UiHelpers.Invoke, applies the theme before showing it modally, and maps the outcome to a bool or
 * a MessageBoxResult.
 */
using At.Application.Manager;
using At.Application.Model.Controls;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace At.Application.Controls.Dialogs
{
    public class QuestDialog : DialogBase
    {
        private new MessageControl Control => (MessageControl)base.Control;

        public QuestDialog(string title, string text, string titleOnTop = null)
            : base(new MessageControl())
        {
            // IsNullOrEmpty also covers null, so ToUpper and Replace run only on non-empty
            // strings.
            if (string.IsNullOrEmpty(title))
                Control.Title.Visibility = Visibility.Collapsed;
            else
            {
                Control.Title.Text = title.ToUpper();
                Control.Title.Foreground = (System.Windows.Media.SolidColorBrush)this.Resources["InfoBrush"];
            }
            Control.ICon.Source =
                new ImageSourceConverter().ConvertFromString("pack://application:,,,/At.Application;component/Assets/Images/pytanie_120x120.png") as
                    System.Windows.Media.ImageSource;
            if (string.IsNullOrEmpty(text))
                Control.BodyText.Visibility = Visibility.Collapsed;
            else
            {
                // Turns the literal backslash-n sequence into a line break, as in InfoDialog.
                Control.BodyText.Text = text.Replace("\\n", Environment.NewLine);
            }
            // Hiding OK and Cancel leaves Yes and No as the answer buttons.
            OkButton.Visibility = Visibility.Collapsed;
            CancelButton.Visibility = Visibility.Collapsed;
            SetTitle(titleOnTop);
        }

        public static bool Show(string title, string text, string yesText, string noText, string titleOnTop)
        {
            return UiHelpers.Invoke(() =>
            {
                QuestDialog qd = new QuestDialog(title, text, titleOnTop);
                // Empty or null captions keep the default button texts.
                if (!string.IsNullOrEmpty(yesText))
                    qd.YesButton.Content = yesText;
                if (!string.IsNullOrEmpty(noText))
                    qd.NoButton.Content = noText;
                ThemesManager.ApplyTheme(qd);
                // True only when ShowDialog returns true; false or null give false.
                return qd.ShowDialog() == true;
            }, true);
        }


        /// <summary>
        /// Same as the overload above but with default Yes and No captions.
        /// </summary>
        public static bool Show(string errorTitle, string errorText, string titleOnTop = null)
        {
            return UiHelpers.Invoke(() =>
            {
                var qd = new QuestDialog(errorTitle, errorText, titleOnTop);
                ThemesManager.ApplyTheme(qd);
                return qd.ShowDialog() == true;
            }, true);
        }

        /// <summary>
        /// Each of the four buttons is visible exactly when its MessageBoxResult appears in
        /// buttonsRequired; duplicates change nothing and an empty array hides all four. The array
        /// must not be null, since Any is called on it.
        /// </summary>
        public static MessageBoxResult Show(string caption, string message, MessageBoxResult[] buttonsRequired,
            Action<MessageBoxResult> resultCallback, string titleOnTop = null)
        {
            return UiHelpers.Invoke(() =>
            {
                var qd = new QuestDialog(caption, message, titleOnTop);
                qd.CancelButton.Visibility = buttonsRequired.Any(b => b.Equals(MessageBoxResult.Cancel))
                    ? Visibility.Visible
                    : Visibility.Collapsed;

                qd.YesButton.Visibility = buttonsRequired.Any(b => b.Equals(MessageBoxResult.Yes))
                    ? Visibility.Visible
                    : Visibility.Collapsed;

                qd.NoButton.Visibility = buttonsRequired.Any(b => b.Equals(MessageBoxResult.No))
                    ? Visibility.Visible
                    : Visibility.Collapsed;

                qd.OkButton.Visibility = buttonsRequired.Any(b => b.Equals(MessageBoxResult.OK))
                    ? Visibility.Visible
                    : Visibility.Collapsed;

                ThemesManager.ApplyTheme(qd);
                // The ShowDialog return value is ignored; the outcome is read from the dialog's
                // Result after it closes.
                qd.ShowDialog();
                // The callback receives the same Result that is returned, after the dialog has
                // closed.
                if (resultCallback != null)
                    resultCallback(qd.Result);
                return qd.Result;
            }, true);
        }
    }
}
