/*
 * Swaps the icon in a RadDateTimePicker's template for a time or date image once the picker loads,
 * when the attached bool is set to true. OnValueChanged only wires the Loaded handler, and
 * Picker_Loaded does the work: it finds an Image in the visual tree and loads the TimeActiv or
 * DateActiv application resource into it, depending on InputMode.
 */
using At.Application.Model.Extensions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls;

namespace At.Application.Model.AttachedProperties.At.Application.Model.AttachedProperties
{
    public class DataTimeIconProperties:BaseAttachedPropertis<DataTimeIconProperties,bool>
    {
        #region Inline

        public override void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is RadDateTimePicker))
                return;
            var picker=(RadDateTimePicker)d;
            // Removing the handler first keeps repeated true settings from attaching it twice, and
            // a false value leaves it detached.
            picker.Loaded -= Picker_Loaded;
            if ((bool)e.NewValue)
                picker.Loaded += Picker_Loaded;
        }

        private void Picker_Loaded(object sender, RoutedEventArgs e)
        {
            var picker = (RadDateTimePicker)sender;
            picker.ApplyTemplate();
            var image = picker.GetVisualChild<Image>();
            if (image == null)
                return;

            if (picker.InputMode == InputMode.TimePicker)
            {
                var i =(BitmapImage) System.Windows.Application.Current.FindResource("TimeActiv");
                image.Source = i;
                return;
            }
            
                var ii = (BitmapImage)System.Windows.Application.Current.FindResource("DateActiv");
                image.Source = ii;


        }

        #endregion


    }
}
