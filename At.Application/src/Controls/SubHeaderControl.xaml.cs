/*
 * Header entry for a SubControl that reports itself once through Click, then drops both its
 * listeners and the SubControl it referred to.
 */
using System.Windows.Input;

namespace At.Application.Controls
{
    public partial class SubHeaderControl
    {
        private SubControl _subContent;

        public delegate void OpenEventHandler(SubHeaderControl subHeaderControl, SubControl subControl);

        public event OpenEventHandler Click;

        public SubHeaderControl(SubControl subContent)
        {
            InitializeComponent();
            _subContent = subContent;
            // A null SubControl or header leaves the header text null instead of throwing.
            HedareText.Text = subContent?.HeaderSubControl?.Text;
        }

        protected void OnClick()
        {
            Click?.Invoke(this, _subContent);
        }

        private void OnCloseChange(object sender, MouseButtonEventArgs e)
        {
            // After the first click the handlers and reference are cleared, so later clicks invoke
            // nothing.
            OnClick();
            Click = null;
            _subContent = null;
        }
    }
}
