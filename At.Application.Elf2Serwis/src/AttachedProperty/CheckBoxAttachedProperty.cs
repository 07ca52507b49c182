/*
 * Defines a bool attached property that can only force a CheckBox to unchecked: a change to false
 * clears IsChecked, and a change to true leaves the box as it is.
 */
using System.Windows;
using System.Windows.Controls;

namespace At.Application.Elf2Serwis.AttachedProperty
{
    public class CheckBoxAttachedProperty
    {
        #region Properties

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.RegisterAttached("Value", typeof(bool), typeof(CheckBoxAttachedProperty), new PropertyMetadata(OnValuePropertyChanged));

        public static bool GetValue(DependencyObject obj)
        {
            return (bool)obj.GetValue(ValueProperty);
        }

        public static void SetValue(DependencyObject obj, bool value)
        {
            obj.SetValue(ValueProperty, value);
        }

        #endregion

        #region Methods

        /// <summary>
        /// WPF calls this only when the value really changes, so with the default false, a CheckBox
        /// is cleared only after the property has gone to true and then back to false.
        /// </summary>
        private static void OnValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

                if (!(d is CheckBox))
                {
                    return;
                }

            if((bool)e.NewValue == false)
            {

                (d as CheckBox).IsChecked = false;
            }

        }

        #endregion
    }
}
