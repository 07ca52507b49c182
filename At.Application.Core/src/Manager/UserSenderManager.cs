/*
 * Singleton derived from UserSender; OnHeandler stores the user in LastUser before raising
 * UserModelHandler, so handlers already see LastUser set.
 */
using At.Application.Model;

namespace At.Application.Core.Manager
{
    public class UserSenderManager : UserSender
    {
        private static UserSenderManager _current;

        public static UserSenderManager Current => _current ?? (_current = new UserSenderManager());

        private UserSenderManager()
        { }

        public void OnHeandler(LoginUser user)
        {
            LastUser = user;

            UserModelHandler?.Invoke(user);
        }
    }
}
