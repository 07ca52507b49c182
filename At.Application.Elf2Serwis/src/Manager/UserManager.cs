/*
 * Keeps the logged-in user for the program and passes that user's permission profile to
 * PermissionManager. A UserSender supplies users through the handler registered in SetUserSender.
 * Null users are ignored, so the previous user stays.
 */
using System;
using At.Application.Elf2Serwis.Manager.Models;
using At.Application.Model;
using At.Application.Model.Helpers;


namespace At.Application.Elf2Serwis.Manager
{
    public class UserManager : IDisposable
    {
        #region Constructors
        public UserManager()
        {


        }
        #endregion
        #region Properties
        public static UserManager Current => _current ?? (_current = new UserManager());

        private static UserManager _current;

        public LoginUser User => _user;
        #endregion

        #region Fields

        private LoginUser _user;

        #endregion
        public void SetUserSender(UserSender sender)
        {
            sender.AddHandler(u =>
            {
                if (u != null) SetUser(u);
            }
                );
        }
        #region public methods
        /// <summary>
        /// Release all resources used by the UserManager.
        /// </summary>
       
        public void Dispose()
        {
            _user = null;
        }
        #endregion
        #region Private methods
        private void SetUser(LoginUser user)
        {
            // The user is stored before the profile check, so User changes even when no profile
            // follows.
            _user = user;
            
            // Without a profile the user is still stored, but PermissionManager is left unchanged.
            if(user?.PermissionsProfile == null) return;
            // The profile bytes are deserialized as XML into an Elf2PermissionProfile.
            var profile = new XmlSerializer().DeserializeBytes<Elf2PermissionProfile>(user?.PermissionsProfile);

            PermissionManager.Current.SetPermission(profile);
        }
        #endregion

    }

}
