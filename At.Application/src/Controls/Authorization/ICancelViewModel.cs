using At.Application.Model;

namespace At.Application.Controls.Authorization
{
    /// <summary>The sign-in screen's forms that can go back to the login form.</summary>
    internal interface ICancelViewModel
    {
        event VoidEventHandler Cancelled;
    }
}
