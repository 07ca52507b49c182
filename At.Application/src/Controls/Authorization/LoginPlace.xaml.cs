namespace At.Application.Controls.Authorization
{
    /// <summary>The sign-in screen that ApplicationContent shows while a plug-in needing a user has none.</summary>
    public partial class LoginPlace
    {
        public LoginPlace()
        {
            InitializeComponent();
        }
    }
}
