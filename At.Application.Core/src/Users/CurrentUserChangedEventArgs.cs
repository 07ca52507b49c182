/*
 * Event data carrying one LoginUser, set in the constructor and read-only afterwards.
 */
using At.Application.Model;
using System;

namespace At.Application.Core.Users
{
    public class CurrentUserChangedEventArgs : EventArgs
    {
        public LoginUser User { get; }

        public CurrentUserChangedEventArgs(LoginUser user)
        {
            User = user;
        }
    }
}
