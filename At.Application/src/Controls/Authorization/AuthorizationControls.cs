namespace At.Application.Controls.Authorization
{
    /// <summary>The forms of the sign-in screen (AuthorizationControl shows the one LogInControlViewModel names).</summary>
    internal enum AuthorizationControls
    {
        Login,
        PasswordRemind,
        Licence,
        AddSupervisor,
        CannotLogin
    }
}
