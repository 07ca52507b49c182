/*
 * Adds a bindable header brush that defaults to white, and replaces the base class style with the
 * FrameControlStyle resource.
 */
using System.Windows;
using System.Windows.Media;

namespace At.Application.Elf2Serwis.Controls.EditControls
{
    public class FrameControl : FrameEditControl
    {
        public static readonly DependencyProperty HeaderForegroundProperty =
            DependencyProperty.Register("HeaderForeground", typeof(Brush), typeof(FrameControl),
                new PropertyMetadata(Brushes.White));

        public Brush HeaderForeground
        {
            get { return (Brush)this.GetValue(HeaderForegroundProperty); }
            set { this.SetValue(HeaderForegroundProperty, value); }
        }

        public FrameControl()
            : base()
        {
            // This runs after the FrameEditControl constructor, so this style wins. FindResource
            // throws if the key is missing from the application resources.
            this.Style = (Style)System.Windows.Application.Current.FindResource("FrameControlStyle");
        }
    }
}
