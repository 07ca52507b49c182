/*
 * Hosts the meter identifier editor. It creates an IdentifierControlViewModel before
 * InitializeComponent builds the serial, factory, client and prefix fields.
 */
using At.Application.Elf2Serwis.Controls.EditControls;
using At.Application.Elf2Serwis.Services;
using Telerik.Windows.Controls;

namespace At.Application.Elf2Serwis.Panel.Identifier
{
    public partial class IdentifierControl : FrameEditControl
    {
        public IdentifierControl()
        {
            ViewModel = new IdentifierControlViewModel();
            // Required to initialize variables
            InitializeComponent();
        }
    }
}
