/*
 * The panel creates its own EventsViewModel as data context, and its button updates that view
 * model's visibility before asking the current heat meter manager to read events.
 */
#pragma warning disable SA1600 // ElementsMustBeDocumented
using System.Windows;

namespace At.Application.Elf2Serwis.Panel.Events
{
    /// <summary>
    /// Interaction logic for EventPanel.xaml.
    /// </summary>
    internal partial class EventPanel
    {
        public EventPanel()
        {
            InitializeComponent();
            DataContext = new EventsViewModel();
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as EventsViewModel)?.UpdateVisibility(false);
            Manager.HeatMeterManager.Current.ReadEvents();
        }
    }
}
