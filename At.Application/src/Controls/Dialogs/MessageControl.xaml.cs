/*
 * Code-behind whose sole work is building the markup-defined content.
 */
namespace At.Application.Controls.Dialogs
{
    public partial class MessageControl
    {
        public MessageControl()
        {
            InitializeComponent();
        }
    }
}
