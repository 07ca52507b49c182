/*
 * Numeric up-down control built on Telerik's RadNumericUpDown that adds two dependency properties,
 * an exponent visibility and an exponent text, alongside the inherited numeric behaviour. The
 * constructor loads the control's XAML part, and the two CLR wrappers read and write the
 * registered properties so they can be set by bindings, styles or markup.
 */
using System.Windows;
using Telerik.Windows.Controls;

namespace At.Application.Elf2Serwis.Controls
{
    public partial class ExponentNumericUpDowm : RadNumericUpDown
    {
        /// <summary>
        /// Registered as a Visibility with default Collapsed, so the exponent stays hidden unless a
        /// caller sets it.
        /// </summary>
        public static readonly DependencyProperty ExponentVisibilityProperty =
            DependencyProperty.Register(
                "ExponentVisibility",
                typeof(Visibility),
                typeof(ExponentNumericUpDowm),
                new FrameworkPropertyMetadata(Visibility.Collapsed));
        /// <summary>
        /// Defaults to an empty string rather than null, so bindings on this text get a string even
        /// when nothing is assigned.
        /// </summary>
        public static readonly DependencyProperty ExponentContentProperty =
            DependencyProperty.Register(
                "ExponentContent",
                typeof(string),
                typeof(ExponentNumericUpDowm),
                new FrameworkPropertyMetadata(string.Empty));

        public ExponentNumericUpDowm()
        {
            // Loads the XAML paired with this partial class; the control's visual parts exist only
            // after this call.
            InitializeComponent();
        }

        /// <summary>
        /// Wrapper that goes through GetValue/SetValue, so values set from bindings or styles are
        /// seen here as well.
        /// </summary>
        public Visibility ExponentVisibility
        {
            get
            {
                return (Visibility)GetValue(ExponentVisibilityProperty);
            }
            set
            {
                SetValue(ExponentVisibilityProperty, value);
            }
        }
        public string ExponentContent
        {
            get
            {
                return (string)GetValue(ExponentContentProperty);
            }
            set
            {
                SetValue(ExponentContentProperty, value);
            }
        }

    }
}
