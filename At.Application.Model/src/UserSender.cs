/*
 * The base class for publishing the logged-in user to a single handler, which is given the last
 * known user as soon as it registers.
 */
using System;

namespace At.Application.Model
{
    public abstract class UserSender : IDisposable
    {
        public LoginUser LastUser { get; protected set; }

        protected Action<LoginUser> UserModelHandler { get; private set; }

        public void AddHandler(Action<LoginUser> userModelHandler)
        {
            // Replaces any previous handler. If LastUser is set, the new handler receives it
            // immediately.
            UserModelHandler = userModelHandler;
            if (LastUser != null)
                UserModelHandler?.Invoke(LastUser);
        }

        public void Dispose()
        {
            UserModelHandler = null;
        }

    }
}
