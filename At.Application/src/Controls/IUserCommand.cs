using System.Windows.Input;

namespace At.Application.Controls
{
    /// <summary>The signed-in user's commands that the avatar menu offers (ApplicationContent carries them).</summary>
    public interface IUserCommand
    {
        ICommand ManageUsersCommand { get; }
        ICommand LogOutCommand { get; }
        ICommand ChangePasswordCommand { get; }
    }
}
