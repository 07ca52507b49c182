namespace At.Application.Elf2Serwis.Controls.ToolBars.Components
{
    /// <summary>
    /// Interaction logic for InternetControl.xaml
    /// </summary>
    public partial class InternetControl
    {
        public InternetControl()
        {
            InitializeComponent();
        }
    }
}
