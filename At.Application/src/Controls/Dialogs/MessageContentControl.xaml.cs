/*
 * Code-behind that only loads the control's markup through InitializeComponent.
 */
namespace At.Application.Controls.Dialogs
{
    public partial class MessageContentControl
    {
        public MessageContentControl()
        {
            InitializeComponent();
        }
    }
}
