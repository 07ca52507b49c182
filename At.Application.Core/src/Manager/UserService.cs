/*
 * Wraps the user web service's operations as `ServiceInvoker` objects, each built around a
 * delegate that does the SOAP call. Except for `RemindPassword`, every delegate builds session
 * credentials from the user manager's last logged-in user and then passes the result through
 * `CheckIsUserLogin`. That way a "not logged in" reply carries at least one error message. The
 * public methods do not call the service themselves; the credential lookup and the call run
 * whenever the returned invoker runs the delegate.
 */
using System;
using At.Application.Core.Services;
using At.Application.Core.UserService;

namespace At.Application.Core.Manager
{
    internal class UserService
    {
        #region Private fields

        /// <summary>
        /// This is the source of the session data for every authenticated call. It is read on each
        /// call, so a later change to `LastUser` affects invokers that were already created.
        /// </summary>
        private UserSenderManager _userSenderManager;

        #endregion Private fields

        #region Public constructors

        /// <summary>
        /// The manager may be null here; the null check only happens later, when credentials are
        /// needed.
        /// </summary>
        public UserService(UserSenderManager userSenderManager)
        {
            _userSenderManager = userSenderManager;
        }

        #endregion Public constructors

        #region Private methods

        /// <summary>
        /// This throws if there is no manager or no last user. `Guid.Parse` throws a
        /// `FormatException` if `LoginSessionId` is not a GUID. The checksum is computed from the
        /// same session-id string, so both fields always describe the same session.
        /// </summary>
        private SoapSessionCredentials GetCredentialsForCurrentUser()
        {
            if (_userSenderManager?.LastUser == null)
                throw new Exception("No login User");
            return new SoapSessionCredentials
            {
                SessionId = Guid.Parse(_userSenderManager.LastUser.LoginSessionId),
                Crc = Helpers.Md5Converter.CalculateCrc(_userSenderManager.LastUser.LoginSessionId)
            };
        }

        /// <summary>
        /// This fills in an error only when the server says the user is not logged in and has sent
        /// no errors. For example, `UserNotLogged` true with an empty `Errors` array becomes one
        /// `"User_WebErr"` message with `HasErrors` set to true. If two server errors are present,
        /// the result is left unchanged. A null result throws.
        /// </summary>
        private void CheckIsUserLogin(WebServiceResult result)
        {
            if (result.UserNotLogged && (result.Errors == null || result.Errors.Length == 0))
            {
                result.Errors = new ErrorMessage[]
                {
                    new ErrorMessage
                    {
                        Message = "User_WebErr"
                    }
                };
                result.HasErrors = true;
            }
        }

        #endregion Private methods

        #region Public methods

        public ServiceInvoker<WebServiceResult> RemindPassword(string login, string email)
        {
            // This is the only call without session credentials. The email goes first, to match
            // the client's `(email, userName)` parameter order.
            return new ServiceInvoker<WebServiceResult>(
                () =>
                {
                    return WebServiceConnector.GetUserServiceClient().PasswordRemind(email, login);
                });
        }

        /// <summary>
        /// Dodawanie użytkownika
        /// </summary>
        public ServiceInvoker<WebServiceResult> AddUser(AddEmployee employee, PermissionsProfileUpdate[] permissionProfileUpdateModels)
        {
            // The passed employee object is changed in place before it is sent. It is marked
            // active, given a fixed initial password, and set to the role with id 3, whatever the
            // caller put there.
            return new ServiceInvoker<WebServiceResult>(
                () =>
                {
                    var credential = GetCredentialsForCurrentUser();
                    var client = WebServiceConnector.GetUserServiceClient();
                    employee.IsActive = true;
                    employee.Password = "1234";
                    employee.SystemRole = new SystemRole {Id = 3 };
                    var result = client.AddEmployee(credential, employee, permissionProfileUpdateModels, true);
                    CheckIsUserLogin(result);
                    return result;
                });
        }

        /// <summary>
        /// Edycja użytkownika
        /// </summary>
        public ServiceInvoker<WebServiceResult> UpdateUser(UpdateEmployee user, PermissionsProfileUpdate[] permissionProfileUpdateModels)
        {
            return new ServiceInvoker<WebServiceResult>(
                () =>
                {
                    var credential = GetCredentialsForCurrentUser();
                    // The permission profile array is sent as given, alongside the employee
                    // changes.
                    var result = WebServiceConnector.GetUserServiceClient().EditEmployee(credential, user, permissionProfileUpdateModels);
                    CheckIsUserLogin(result);
                    return result;
                });
        }

        /// <summary>
        /// Zmiana hasła użytkownika
        /// </summary>
        public ServiceInvoker<WebServiceResult> ChangeCurrentUserPassword(string oldPass, string newPass)
        {
            return new ServiceInvoker<WebServiceResult>(
                () =>
                {
                    var credentials = GetCredentialsForCurrentUser();
                    // The client expects the new password before the old one, which is the reverse
                    // of this method's parameter order.
                    var result = WebServiceConnector.GetUserServiceClient().UserPasswordChange(credentials, newPass, oldPass);
                    CheckIsUserLogin(result);
                    return result;
                });
        }

        /// <summary>
        /// Reset hasła użytkownika
        /// </summary>
        public ServiceInvoker<WebServiceResult> ResetPassword(int userId)
        {
            return new ServiceInvoker<WebServiceResult>(
                () =>
                {
                    var credentials = GetCredentialsForCurrentUser();
                    // `userId` identifies the employee whose password is reset; the credentials
                    // are always those of the current user.
                    var result = WebServiceConnector.GetUserServiceClient().UserPasswordReset(credentials, userId);
                    CheckIsUserLogin(result);
                    return result;
                });
        }

        /// <summary>
        /// Zabicie sesji użytkownika
        /// </summary>
        public ServiceInvoker<WebServiceResult> KillEmployeeSessions(int userId)
        {
            return new ServiceInvoker<WebServiceResult>(
                () =>
                {
                    var credentials = GetCredentialsForCurrentUser();
                    // This ends the sessions of the employee `userId`, authenticated as the
                    // current user.
                    var result = WebServiceConnector.GetUserServiceClient().KillUserSession(credentials, userId);
                    CheckIsUserLogin(result);
                    return result;
                });
        }


        public ServiceInvoker<EmployeeLightViewResult> GetUserViews()
        {
            return new ServiceInvoker<EmployeeLightViewResult>(
                () =>
                {
                    // The client is created before the credentials are built, so a missing user
                    // still throws. Every method here creates a new client per call.
                    var client = WebServiceConnector.GetUserServiceClient();

                    var credentials = GetCredentialsForCurrentUser();
                    var result = client.GetCreatorEmployeeView(credentials);
                    CheckIsUserLogin(result);
                    return result;
                });
        }

        public ServiceInvoker<UsersPermissionsResult> GetUsersPermissions()
        {
            return new ServiceInvoker<UsersPermissionsResult>(
                () =>
                {
                    var client = WebServiceConnector.GetUserServiceClient();

                    var credentials = GetCredentialsForCurrentUser();
                    // This returns permission names for users; `CheckIsUserLogin` adds an error to
                    // the result when the session is not logged in.
                    var result = client.GetUsersPermissionsNames(credentials);
                    CheckIsUserLogin(result);
                    return result;
                });
        }

        public ServiceInvoker<ApplicationCredentialsConfigurationsResult> GetApplicationCredentialsConfigurations()
        {
            return new ServiceInvoker<ApplicationCredentialsConfigurationsResult>(
                () =>
                {
                    var client = WebServiceConnector.GetUserServiceClient();

                    var credentials = GetCredentialsForCurrentUser();
                    // This fetches credential configurations; the result gets the same logged-in
                    // check as the other calls.
                    var result = client.GetApplicationCredentialsConfigurations(credentials);
                    CheckIsUserLogin(result);
                    return result;
                });
        }

        public ServiceInvoker<WebServiceResult> ToggleUserActive(int userid, bool active)
        {
            return new ServiceInvoker<WebServiceResult>(
                () =>
                {
                    var client = WebServiceConnector.GetUserServiceClient();

                    var credentials = GetCredentialsForCurrentUser();
                    // `active` is passed straight through, so this one method both activates and
                    // deactivates a user.
                    var result = client.UserActiveChange(credentials, userid,active);
                    CheckIsUserLogin(result);
                    return result;
                });
        }
        #endregion Public methods
    }
}
