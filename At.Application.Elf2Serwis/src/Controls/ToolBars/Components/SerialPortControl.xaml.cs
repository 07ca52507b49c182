namespace At.Application.Elf2Serwis.Controls.ToolBars.Components
{
    /// <summary>
    /// Interaction logic for SerialPortControl.xaml
    /// </summary>
    public partial class SerialPortControl
    {
        public SerialPortControl()
        {
            InitializeComponent();
        }
    }
}
