/*
 * Hosts the serial operations panel and creates its view model as the data context.
 */
namespace At.Application.Elf2Serwis.Panel.SerialOperations.Views
{
    using System.Windows.Controls;

    public partial class PanelSerialOperations : UserControl
    {
        public SerialOperationsViewModel ViewModel
        {
            get { return (SerialOperationsViewModel)DataContext; }
            private set { DataContext = value; }
        }

        /// <summary>
        /// The DataContext is set before InitializeComponent, so XAML bindings resolve against the
        /// view model as soon as they are created.
        /// </summary>
        public PanelSerialOperations()
        {
            ViewModel = new SerialOperationsViewModel();
            this.InitializeComponent();
        }
    }
}
