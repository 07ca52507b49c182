/*
 * Whenever the items control's ItemsSource binding pushes a new value, its layout panel is
 * replaced with a horizontally stretched NotUniformGrid whose template is built in code.
 */
#pragma warning disable SA1600 // ElementsMustBeDocumented
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using At.Application.Elf2Serwis.Controls;
using At.Application.Elf2Serwis.Controls.EditControls;

namespace At.Application.Elf2Serwis.Panel.Events
{
    /// <summary>
    /// Interaction logic for EventControl.xaml.
    /// </summary>
    internal partial class EventControl : EventFrameControl
    {
        public EventControl()
        {
            InitializeComponent();
        }

        private void ItemsControl_TargetUpdated(object sender, DataTransferEventArgs e)
        {
            // TargetUpdated is raised for any bound target property on the control, so only an
            // ItemsSource update rebuilds the panel.
            if (string.Equals(e.Property.Name, ItemsControl.ItemsSourceProperty.Name))
            {
                if (sender is not ItemsControl control)
                {
                    return;
                }

                var factory = new FrameworkElementFactory(typeof(NotUniformGrid));
                // Without IsItemsHost, the grid would not receive the item containers the control
                // generates.
                factory.SetValue(System.Windows.Controls.Panel.IsItemsHostProperty, true);
                factory.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Stretch);
                ItemsPanelTemplate template = new (factory);
                // Sealing locks the template and its factory against further changes before it is
                // put to use.
                template.Seal();
                control.ItemsPanel = template;
            }
        }
    }
}
