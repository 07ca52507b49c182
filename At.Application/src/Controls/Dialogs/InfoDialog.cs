/*
 * Information message box built on DialogBase with a MessageControl body and an info icon. The
 * constructor fills the title and text, hiding whichever is empty, and leaves only the OK button.
 * The static Show overloads create the dialog inside UiHelpers.Invoke, apply the theme, and show
 * it modally; one returns whether the dialog ended with true, the other ignores the result.
 */
using System;
using At.Application.Manager;
using At.Application.Model.Controls;
using System.Windows;
using System.Windows.Media;

namespace At.Application.Controls.Dialogs
{
    public class InfoDialog : DialogBase
    {
        /// <summary>
        /// Narrows the base control to MessageControl so the title, icon and body can be set.
        /// </summary>
        private new MessageControl Control => (MessageControl)base.Control;

        public InfoDialog(string title, string text, string titleOnTop)
            : base(new MessageControl())
        {
            // Null is turned into "" so the checks and the ToUpper and Replace calls below never
            // see null.
            title = title ?? "";
            text = text ?? "";
            if (string.IsNullOrEmpty(title))
                Control.Title.Visibility = Visibility.Collapsed;

            else
            {
                Control.Title.Text = title.ToUpper();
                Control.Title.Foreground = (System.Windows.Media.SolidColorBrush)this.Resources["OkBrush"];
            }

            Control.ICon.Source =
                new ImageSourceConverter().ConvertFromString("pack://application:,,,/At.Application;component/Assets/Images/info_120x120.png") as
                    System.Windows.Media.ImageSource;

            if (string.IsNullOrEmpty(text))
                Control.BodyText.Visibility = Visibility.Collapsed;
            else
            {
                // Converts the literal two-character sequence backslash-n into a real line break,
                // e.g. "Line1\nLine2" typed as plain text shows on two lines.
                Control.BodyText.Text = text.Replace("\\n", Environment.NewLine);
            }

            // Only OK remains visible; Show may re-enable Cancel.
            CancelButton.Visibility = Visibility.Collapsed;
            YesButton.Visibility = Visibility.Collapsed;
            NoButton.Visibility = Visibility.Collapsed;
            SetTitle(titleOnTop);
        }

        public static bool Show(string title, string text, string okText, string cancelText, string titleOnTop = null)
        {
            return UiHelpers.Invoke(() =>
            {
                InfoDialog d = new InfoDialog(title, text, titleOnTop);
                if (!string.IsNullOrEmpty(okText))
                    d.OkButton.Content = okText;
                if (!string.IsNullOrEmpty(cancelText))
                {
                    d.CancelButton.Visibility = Visibility.Visible;
                    d.CancelButton.Content = cancelText;
                    // With a Cancel button present, OK stops being the default button, so Enter no
                    // longer confirms.
                    d.OkButton.IsDefault = false;
                }
                ThemesManager.ApplyTheme(d);
                // ShowDialog returns a nullable bool; false and null both map to false.
                return d.ShowDialog() == true;
            }, true);
        }

        public static void Show(string errorTitle, string errorText, string titleOnTop = null)
        {
            UiHelpers.Invoke((Action)(() =>
            {
                InfoDialog d = new InfoDialog(errorTitle, errorText, titleOnTop);
                ThemesManager.ApplyTheme(d);
                d.ShowDialog();
            }), true, false);
        }
    }
}
