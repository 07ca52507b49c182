/*
 * Manages the signed-in user and user administration for a desktop client by calling
 * authentication and user web services and reporting results through events. A single lazily
 * created instance keeps the current user in static state. It also keeps a JSON credentials file
 * under the local application data folder, written and read with checkMd5 enabled, so a session
 * can be reused without contacting the server until its allowed hours run out. Most operations
 * raise IsBusyHandler with true and start a service invoker. Its Completed handler sorts the
 * result into connection error, transport error, server-reported errors or success, raises
 * ErrorOccured or a success event, then clears busy. AddUser, UpdateUser and ChangePassword
 * instead wait synchronously on the invoker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using At.Application.Core.AuthenticationService;
using At.Application.Core.Helpers;
using At.Application.Core.Languages;
using At.Application.Core.Services;
using At.Application.Core.UserService;
using At.Application.Core.Users;
using At.Application.Model;
using At.Application.Model.Logs;
using WebServiceResult = At.Application.Core.AuthenticationService.WebServiceResult;
using UserWebServiceResult = At.Application.Core.UserService.WebServiceResult;
using ErrorMessage = At.Application.Core.AuthenticationService.ErrorMessage;
using RegisterModel = At.Application.Core.AuthenticationService.RegisterModel;

namespace At.Application.Core.Manager
{
    /// <summary>
    /// The constructor is private, so Current hands out the only instance; the current user is
    /// static, so every caller sees the same login state.
    /// </summary>
    public class UserManager
    {
        /// <summary>
        /// Backing store for CurrentUser; null means no one is logged in, which is what
        /// LogoutCurrentUser and failed server logins set.
        /// </summary>
        private static LoginUser _currentUser;

        /// <summary>
        /// Filled by Current on first access and reused afterwards.
        /// </summary>
        private static UserManager _current;

        private const string CredentialsFileName = "credits.txt";

        private readonly UserService _userService;

        /// <summary>
        /// Kept in a field rather than a local so the login completion handler can detach itself
        /// and be attached again to the retry invoker created when existing sessions are cleared.
        /// </summary>
        private ServiceInvoker<LoginServiceResult>.OperationCompleted _operationCompleted;

        /// <summary>
        /// Set by CheckLicence to the server-confirmed licence key and reset to null at the start
        /// of every CheckLicence completion, so it is non-null only after the latest check
        /// succeeded.
        /// </summary>
        public static Guid? LicenceGuid;

        /// <summary>
        /// Raised with true when an operation starts and with false once its result has been
        /// handled; GetUsersData runs three requests in sequence, so handlers see three such pairs.
        /// </summary>
        public event IsBusyChange IsBusyHandler;

        public event VoidEventHandler InternetConnectionReqested;

        public event VoidEventHandler HasConnectionErrorEvent;

        /// <summary>
        /// Raised after a successful AddUser, UpdateUser or AddSupervisor, and after
        /// ToggleUserActive completes without a connection error.
        /// </summary>
        public event VoidEventHandler UsersListChanged;

        /// <summary>
        /// Receives the employee list from GetUsers, possibly filtered to active users, or null
        /// when the result held no list.
        /// </summary>
        public event UserListUpdateHandler UsersListUpdate;

        public event UserPermissionsHandler PermissionsListUpdate;

        public event ApplicationCredentialsConfigurationsHandler ApplicationCredentialsConfigurationsListUpdate;

        public event EventHandler<CurrentUserChangedEventArgs> CurrentUserChanged;

        public event VoidEventHandler LicenceIsValidated;

        /// <summary>
        /// The sender passed varies: null for connection errors during login, the service invoker
        /// for some errors and the result object for most others, so handlers should read the event
        /// args rather than the sender.
        /// </summary>
        public event EventHandler<WebServiceExceptionEventArgs> ErrorOccured;

        /// <summary>
        /// Raised on success by the operations that return no data: ResetPassword, ChangePassword,
        /// PasswordRemind and KillEmployeeSessions.
        /// </summary>
        public event VoidEventHandler WebOperationSuccessful;

        private static string ProductName
        {
            get
            {
                // Reads the product attribute of the entry assembly; the null-conditional
                // operators yield null when there is no entry assembly.
                object[] customAttributes = Assembly.GetEntryAssembly()?.GetCustomAttributes(typeof(AssemblyProductAttribute), inherit: true);
                return (customAttributes?[0] as AssemblyProductAttribute)?.Product;
            }
        }

        /// <summary>
        /// Resolves to the company folder, then the product folder, under the local application
        /// data folder; the constructor creates this folder so the credentials file can be written
        /// into it.
        /// </summary>
        private static string LocalAppDataPath => System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Company, ProductName);

        private static string CredentialFilePath => System.IO.Path.Combine(LocalAppDataPath, "credits.txt");

        /// <summary>
        /// Checked on each use rather than cached, because login, logout and expiry handling create
        /// and delete the file.
        /// </summary>
        public static bool CredentialFileExist => System.IO.File.Exists(CredentialFilePath);

        /// <summary>
        /// Same lookup as ProductName, for the company attribute.
        /// </summary>
        private static string Company
        {
            get
            {
                object[] customAttributes = Assembly.GetEntryAssembly()?.GetCustomAttributes(typeof(AssemblyCompanyAttribute), inherit: true);
                return (customAttributes?[0] as AssemblyCompanyAttribute)?.Company;
            }
        }

        /// <summary>
        /// Creates the instance on first access; since the constructor also creates the local data
        /// folder, that first access touches the file system.
        /// </summary>
        public static UserManager Current => _current ?? (_current = new UserManager());

        public LoginUser CurrentUser
        {
            get
            {
                return _currentUser;
            }

            set
            {
                // This is the static object.Equals, which treats two nulls as equal and otherwise
                // uses LoginUser's equality; assigning an equal user, or null when already null,
                // raises nothing.
                if (Equals(_currentUser, value))
                {
                    return;
                }

                _currentUser = value;
                // UserSenderManager receives the new user before CurrentUserChanged is raised, and
                // the event carries a null sender because the state is static.
                UserSenderManager.Current.OnHeandler(CurrentUser);
                CurrentUserChanged?.Invoke(null, new CurrentUserChangedEventArgs(CurrentUser));
            }
        }

        private UserManager()
        {
            // The user service is built on UserSenderManager.Current, the same object that is
            // notified whenever CurrentUser changes.
            _userService = new UserService(UserSenderManager.Current);
            if (!System.IO.Directory.Exists(LocalAppDataPath))
            {
                System.IO.Directory.CreateDirectory(LocalAppDataPath);
            }
        }

        /// <summary>
        /// Ends the session recorded in the credentials file, if there is one, and removes the
        /// file; the server login path calls it just before saving new credentials.
        /// </summary>
        private void LogoutCredential()
        {
            if (!CredentialFileExist)
            {
                return;
            }

            // A null result skips the server logout, but the file is still deleted below.
            var credentials = (Credentials)FileHelper.GetJsonObjectFromFile<Credentials>(checkSettings: false, CredentialFilePath, checkMd5: true);
            // Only a session still within its allowed hours is logged out on the server; for
            // example, with LoginTime 08:00 and MaxSessionLenght 8 the request is sent at 15:30
            // (7.5 < 8) but not at 16:00 (8 is not below 8).
            if (credentials != null && (DateTime.Now - credentials.LoginTime).TotalHours < credentials.UserBase.MaxSessionLenght)
            {
                IsBusyHandler?.Invoke(isBusy: true);
                var service = AuthServiceManager.Logout(credentials.UserBase.LoginSessionId);
                // The completion only clears busy and reports errors through
                // ValidateServiceInvoker; its return value is not used here.
                service.Completed += delegate (object sender, ServiceInvokerResult<WebServiceResult> result)
                {
                    IsBusyHandler?.Invoke(isBusy: false);
                    ValidateServiceInvoker(service, result);
                };
                service.Invoke();
            }

            // The file is deleted right after the logout request is started, without waiting for
            // its result; the session id was already read from it, so the pending request does not
            // need the file.
            if (CredentialFileExist)
            {
                System.IO.File.Delete(CredentialFilePath);
            }
        }

        /// <summary>
        /// Reports the first failure found, in the order connection error, transport error,
        /// server-reported errors, and returns true only when none is present. Only the first
        /// server error's member and message are reported. When HasErrors is set but Errors is
        /// null, it returns false without raising ErrorOccured.
        /// </summary>
        private bool ValidateServiceInvoker(object service, ServiceInvokerResult<WebServiceResult> result)
        {
            if (result.HasConnectionError)
            {
                ErrorOccured?.Invoke(null, new WebServiceExceptionEventArgs
                {
                    Property = null,
                    Message = LanguageProvider.GetString("Serwer_Info2")
                });
                HasConnectionErrorEvent?.Invoke();
                return false;
            }

            if (result.HasError)
            {
                ErrorOccured?.Invoke(service, new WebServiceExceptionEventArgs
                {
                    Property = result.Error.Message,
                    Message = result.LocalizedError
                });
                return false;
            }

            if (result.Result != null && result.Result.HasErrors)
            {
                if (result.Result.Errors != null)
                {
                    ErrorOccured?.Invoke(service, new WebServiceExceptionEventArgs
                    {
                        Property = result.Result.Errors[0].Member,
                        Message = LanguageManager.Current.GetString(result.Result.Errors[0].Message)
                    });
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Completion handler for AddSupervisor. Besides the usual error checks it treats an
        /// Identity of 0 as a failure; only a non-zero Identity raises UsersListChanged and shows a
        /// confirmation message. Busy is cleared after every branch.
        /// </summary>
        private void OnAddSupervisorCompleted(object sender, ServiceInvokerResult<WebServiceResult> result)
        {
            if (result.HasConnectionError)
            {
                ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                {
                    Message = LanguageManager.String("Serwer_Info2")
                });
                HasConnectionErrorEvent?.Invoke();
            }
            else if (result.HasError)
            {
                ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                {
                    Message = result.LocalizedError
                });
            }
            else if (result.Result.HasErrors)
            {
                ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                {
                    Message = LanguageManager.Current.GetString(result.Result.Errors[0].Message)
                });
            }
            else if (result.Result.Identity == 0)
            {
                ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                {
                    Message = LanguageProvider.GetString("Log_Info5")
                });
            }
            else
            {
                UsersListChanged?.Invoke();
                DialogManagerBase.Current.ShowMessage(LanguageProvider.GetString("AddSuper_Alert1"), string.Empty);
            }

            IsBusyHandler?.Invoke(isBusy: false);
        }

        /// <summary>
        /// Restores the user from the credentials file without contacting the server. Returns true
        /// only when the file exists, its session is still within MaxSessionLenght hours of
        /// LoginTime and its AutoLogin flag is set.
        /// </summary>
        public bool AutoLogin()
        {
            if (CredentialFileExist)
            {
                IsBusyHandler?.Invoke(isBusy: true);
                var credentials = (Credentials)FileHelper.GetJsonObjectFromFile<Credentials>(checkSettings: false, CredentialFilePath, checkMd5: true);
                // Unlike LogoutCredential, which skips a null read quietly, an unreadable file
                // here throws InvalidDataException to the caller.
                if (credentials == null)
                {
                    throw new System.IO.InvalidDataException("Credential file has invalid data");
                }

                // Example: saved at 09:00 with MaxSessionLenght 12 and AutoLogin true, a call at
                // 20:00 (11 hours) restores the user, while at 21:00 (12 hours) the strict
                // comparison fails.
                if ((DateTime.Now - credentials.LoginTime).TotalHours < credentials.UserBase.MaxSessionLenght
                    && credentials.AutoLogin)
                {
                    CurrentUser = credentials.UserBase;
                    IsBusyHandler?.Invoke(false);
                    return true;
                }

                // Only an expired file is deleted; a file still within its session but saved with
                // AutoLogin false is kept, so LoginUser can reuse it when the same login and
                // password are entered.
                if ((DateTime.Now - credentials.LoginTime).TotalHours >= credentials.UserBase.MaxSessionLenght)
                {
                    System.IO.File.Delete(CredentialFilePath);
                }

                IsBusyHandler?.Invoke(false);
            }

            return false;
        }

        /// <summary>
        /// Offline check used by LoginUser. It succeeds only if the stored login name and password
        /// equal the ones entered (string.Equals, ordinal and case-sensitive) and the stored
        /// session has not expired, and then restores CurrentUser from the file. The AutoLogin flag
        /// stored in the file is not consulted here.
        /// </summary>
        public bool AutoLogin(string login, string password, bool setAutoLogin)
        {
            if (CredentialFileExist)
            {
                IsBusyHandler?.Invoke(isBusy: true);
                var credentials = (Credentials)FileHelper.GetJsonObjectFromFile<Credentials>(checkSettings: false, CredentialFilePath, checkMd5: true);
                if (credentials == null)
                {
                    throw new System.IO.InvalidDataException("Credential file has invalid data");
                }

                if (!string.Equals(credentials.LoginName, login) || !string.Equals(credentials.UserBase.Password, password))
                {
                    return false; 
                }

                if ((DateTime.Now - credentials.LoginTime).TotalHours < credentials.UserBase.MaxSessionLenght)
                {
                    CurrentUser = credentials.UserBase;
                    IsBusyHandler?.Invoke(isBusy: false);
                    return true;
                }

                // Reached only when the credentials match but the session has expired; removing
                // the file makes LoginUser go on to the server.
                System.IO.File.Delete(CredentialFilePath);
            }
            return false;
        }

        /// <summary>
        /// Logs in either from the stored credentials or through the authentication service. The
        /// server path completes asynchronously, so callers learn the outcome from
        /// CurrentUserChanged, ErrorOccured and the connection events, not from the return.
        /// </summary>
        public void LoginUser(string login, string password, bool setAutoLogin)
        {
            if (login == null)
            {
                throw new ArgumentNullException(nameof(login));
            }

            if (password == null)
            {
                throw new ArgumentNullException(nameof(password));
            }

            IsBusyHandler?.Invoke(isBusy: true);
            // A local match rewrites the credentials file with LoginTime set to now and the new
            // setAutoLogin flag, so each local login restarts the session window; a file saved 7
            // hours ago with an 8-hour limit is good for another full 8 hours afterwards.
            if (AutoLogin(login, password, setAutoLogin))
            {
                if (CurrentUser != null)
                {
                    if (CredentialFileExist)
                    {
                        System.IO.File.Delete(CredentialFilePath);
                    }

                    var c = new Credentials(login, CurrentUser, autoLogin: setAutoLogin)
                    {
                        LoginTime = DateTime.Now
                    };
                    // Written with checkMd5 enabled, matching every read of this file in this
                    // class, which also passes checkMd5.
                    FileHelper.SaveObjectToJsonFile(c, CredentialFilePath, checkSettings: false, checkMd5: true);
                }

                IsBusyHandler?.Invoke(isBusy: false);
            }
            else
            {
                // Without a connection the server login is not attempted: busy is cleared, a
                // connection is requested from listeners and an error is reported.
                if (!Main.IsConnected)
                {
                    IsBusyHandler?.Invoke(isBusy: false);
                    InternetConnectionReqested?.Invoke();
                    ErrorOccured?.Invoke(null, new WebServiceExceptionEventArgs
                    {
                        Property = null,
                        Message = LanguageProvider.GetString("Serwer_Info2")
                    });
                    return;
                }

                // The first attempt never clears existing sessions; a clearing retry is made only
                // after the user agrees in the dialog below.
                ServiceInvoker<LoginServiceResult> service = AuthServiceManager.UserLoginByUserPassword(login, password, clearSessions: false);
                _operationCompleted = delegate (object sender, ServiceInvokerResult<LoginServiceResult> result)
                {
                    {
                        // Detaches before any other work so a completion is handled once per
                        // invoker. The lambda reads the captured service variable, so after the
                        // retry reassigns it this line detaches from the retry invoker instead.
                        service.Completed -= _operationCompleted;
                        IsBusyHandler?.Invoke(isBusy: false);
                        // A connection error only reports the error and raises
                        // HasConnectionErrorEvent; CurrentUser is left as it was and no logs are
                        // sent.
                        if (result.HasConnectionError)
                        {
                            ErrorOccured?.Invoke(null, new WebServiceExceptionEventArgs
                            {
                                Property = null,
                                Message = LanguageProvider.GetString("Serwer_Info2")
                            });
                            HasConnectionErrorEvent?.Invoke();
                        }
                        else
                        {
                            // External log definitions are registered and sent on a thread-pool
                            // thread for every completion that is not a connection error, failed
                            // logins included, and the handler does not wait for it.
                            Task.Run((Action)delegate
                            {
                                if (Main.Current.ExternalLogsByUserLogin != null)
                                {
                                    foreach (IDefinitionExternalLog currdef in Main.Current.ExternalLogsByUserLogin)
                                    {
                                        LoggerManager.Current.LoggerSender_RegistrationLog(currdef);
                                    }
                                    LoggerManager.Current.LoggerSender_ExternalLogSend();
                                }
                            });
                            // The existing-session error is checked before HasError and the other
                            // server errors, so it gets its own handling and CurrentUser is left
                            // untouched.
                            if (result.Result?.Errors != null && result.Result.Errors.Any((ErrorMessage a) => a.Message == "Err_UserSessionAlreadyExists"))
                            {
                                // Only a role id of 2 is offered the choice to clear other
                                // sessions; any other role, or a missing one, gets an alert and
                                // the login stops there.
                                if (result.Result?.SystemCredentials?.Role?.Id == 2)
                                {
                                    DialogManagerBase.Current.ShowQuestion(LanguageProvider.GetString("Log_Info1"), LanguageProvider.GetString("Warning"), new MessageBoxResult[2]
                                    {
                                    MessageBoxResult.Yes,
                                    MessageBoxResult.No
                                    }, delegate (MessageBoxResult r)
                                    {
                                        if (r == MessageBoxResult.Yes)
                                        {
                                            // Same credentials, now with clearSessions true; the
                                            // retry reuses the same handler, so its result goes
                                            // through these branches like a first attempt.
                                            service = AuthServiceManager.UserLoginByUserPassword(login, password, clearSessions: true);
                                            service.Completed += _operationCompleted;
                                            service.Invoke();
                                        }
                                    });
                                }
                                else
                                {
                                    DialogManagerBase.Current.ShowAlert(LanguageProvider.GetString("Log_Info3"), LanguageProvider.GetString("Error"));
                                }
                            }
                            else if (result.HasError)
                            {
                                ErrorOccured?.Invoke(service, new WebServiceExceptionEventArgs
                                {
                                    Property = result.Error.Message,
                                    Message = result.LocalizedError
                                });
                                // A failed login clears CurrentUser, which raises
                                // CurrentUserChanged if someone was logged in before.
                                CurrentUser = null;
                            }
                            else if (result.Result != null && result.Result.HasErrors)
                            {
                                if (result.Result.Errors != null)
                                {
                                    ErrorOccured?.Invoke(service, new WebServiceExceptionEventArgs
                                    {
                                        Property = result.Result.Errors[0].Member,
                                        Message = LanguageManager.Current.GetString(result.Result.Errors[0].Message).ToString()
                                    });
                                }

                                CurrentUser = null;
                            }
                            else if (result.Result != null)
                            {
                                // A missing session length becomes 0 through GetValueOrDefault;
                                // with 0 the later local checks need elapsed hours below 0, so
                                // such a login is in practice never reused from the file.
                                int? sessionLenghtHours = result.Result.SystemCredentials.CurrentApplicationCredentials?.SessionLenghtHours;
                                // The supervisor flag comes from role id 3, a different id from
                                // the 2 checked in the session-conflict branch.
                                bool isSuperVisor = result.Result.SystemCredentials.Role.Id == 3;
                                // Identity is passed as its string form, or null when the server
                                // sent none; the entered password is stored with the user so later
                                // local logins can compare against it.
                                var t = result.Result.UserData.AsLoginUser(result.Result.Identity.HasValue ? result.Result.Identity.ToString() : null, password, isSuperVisor, sessionLenghtHours.GetValueOrDefault());
                                if (result.Result?.SystemCredentials?.CurrentApplicationCredentials?.PermissionProfile != null)
                                {
                                    // The permission profile is stored as bytes produced by the
                                    // model's XmlSerializer, and only when the server returned
                                    // one.
                                    t.PermissionsProfile = new Model.Helpers.XmlSerializer().SerializeToBytes(result.Result.SystemCredentials.CurrentApplicationCredentials.PermissionProfile);
                                }

                                // Must run before the new file is saved: LogoutCredential ends the
                                // session in the old file and deletes it, so calling it afterwards
                                // would delete the new credentials.
                                LogoutCredential();
                                var userCredential = new Credentials(login, t, autoLogin: setAutoLogin)
                                {
                                    LoginTime = DateTime.Now
                                };
                                FileHelper.SaveObjectToJsonFile(userCredential, CredentialFilePath, checkSettings: false, checkMd5: true);
                                // CurrentUser is set only after the file is written, so handlers
                                // of CurrentUserChanged find the credentials file already in
                                // place.
                                CurrentUser = t;
                            }
                        }
                    }
                };
                service.Completed += _operationCompleted;
                service.Invoke();
            }
        }

        /// <summary>
        /// Loads configurations, then permissions, then users, starting each request only after the
        /// previous one succeeded; a failure at any step stops the chain once its error has been
        /// reported. The three list update events therefore fire in that order.
        /// </summary>
        public void GetUsersData(bool onlyActive)
        {
            GetApplicationCredentialsConfigurations(delegate (bool r1)
            {
                if (r1)
                {
                    GetUsersPermissions(delegate (bool r2)
                    {
                        if (r2)
                        {
                            GetUsers(onlyActive, delegate (bool r3)
                            {
                                r3.ToString();
                            });
                        }
                    });
                }
            });
        }

        /// <summary>
        /// Calls complete at once, with no server call or state change; a null complete is ignored.
        /// </summary>
        public void ClosingRequest(Action complete)
        {
            complete?.Invoke();
        }

        /// <summary>
        /// Logs out on the server, then clears local state whatever the result: the credentials
        /// file is deleted and CurrentUser set to null, so even a connection error leaves the
        /// client logged out. complete runs before errors are reported and before CurrentUser
        /// changes.
        /// </summary>
        public void LogoutCurrentUser(Action complete = null)
        {
            IsBusyHandler?.Invoke(isBusy: true);
            // Unlike LogoutCredential, no session id is passed here.
            var service = AuthServiceManager.Logout();
            service.Completed += delegate (object sender, ServiceInvokerResult<WebServiceResult> result)
            {
                IsBusyHandler?.Invoke(isBusy: false);
                complete?.Invoke();
                if (result.HasConnectionError)
                {
                    ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                    {
                        Message = LanguageManager.String("Serwer_Info2")
                    });
                    HasConnectionErrorEvent?.Invoke();
                }
                else if (result.HasError)
                {
                    ErrorOccured?.Invoke(service, new WebServiceExceptionEventArgs
                    {
                        Message = result.LocalizedError
                    });
                }

                if (System.IO.File.Exists(CredentialFilePath))
                {
                    System.IO.File.Delete(CredentialFilePath);
                }

                CurrentUser = null;
            };
            service.Invoke();
        }

        /// <summary>
        /// Adds an employee and waits for the answer on the calling thread through InvokeAndWait,
        /// so busy and the resulting events are raised before the method returns. An Identity of 0
        /// in the result is reported as a failure; only a non-zero one raises UsersListChanged.
        /// </summary>
        public void AddUser(EmployeeView user)
        {
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }

            IsBusyHandler?.Invoke(isBusy: true);
            // Entries without an ApplicationId are sent with application id 0 through
            // GetValueOrDefault, whereas UpdateUser leaves such entries out.
            var permissions = user.PermissionProfileInfos.Select(pi => new PermissionsProfileUpdate
            {
                ApplicationIdentifier = pi.ApplicationId.GetValueOrDefault(),
                PermissionsProfileId = pi.PermissionsProfileId,
                SessionLenght = pi.SessionLenght
            }).ToArray();
            ServiceInvokerResult<UserWebServiceResult> result = _userService.AddUser(user.AsAddEmployee(), permissions).InvokeAndWait();
            if (result.HasConnectionError)
            {
                ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                {
                    Message = LanguageManager.String("Serwer_Info2")
                });
                HasConnectionErrorEvent?.Invoke();
            }
            else if (result.HasError)
            {
                ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                {
                    Message = result.LocalizedError
                });
            }
            else if (result.Result.HasErrors)
            {
                ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                {
                    Message = LanguageManager.Current.GetString(result.Result.Errors[0].Message)
                });
            }
            else if (result.Result.Identity == 0)
            {
                ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                {
                    Message = LanguageProvider.GetString("Log_Info4")
                });
            }
            else
            {
                UsersListChanged?.Invoke();
            }

            IsBusyHandler?.Invoke(isBusy: false);
        }

        public void AddSupervisor(RegisterModel supervisor, Guid licens)
        {
            if (supervisor == null)
            {
                throw new ArgumentNullException(nameof(supervisor));
            }

            IsBusyHandler?.Invoke(isBusy: true);
            var service = AuthServiceManager.AddSupervisor(supervisor, licens);
            service.Completed += OnAddSupervisorCompleted;
            service.Invoke();
        }

        /// <summary>
        /// Same synchronous flow and result checks as AddUser, with its own message when Identity
        /// is 0.
        /// </summary>
        public void UpdateUser(EmployeeView userView)
        {
            if (userView == null)
            {
                throw new ArgumentNullException(nameof(userView));
            }

            IsBusyHandler?.Invoke(isBusy: true);

            List<PermissionsProfileUpdate> permissions = new List<PermissionsProfileUpdate>();
            // Null entries and entries without an ApplicationId are skipped; for example, three
            // profile infos of which one lacks an application id send two updates.
            foreach (var pi in userView.PermissionProfileInfos)
            {
                if (pi == null) continue;
                if (!pi.ApplicationId.HasValue) continue;
                permissions.Add(new PermissionsProfileUpdate
                {
                    ApplicationIdentifier = pi.ApplicationId.Value,
                    PermissionsProfileId = pi.PermissionsProfileId,
                    SessionLenght = pi.SessionLenght
                });
            }
            // The update model is built after busy is raised; a null conversion throws
            // ArgumentNullException named user.
            var user = userView.AsUpdateEmploye() ?? throw new ArgumentNullException("user");
            ServiceInvokerResult<UserWebServiceResult> result = _userService.UpdateUser(user, permissions?.ToArray()).InvokeAndWait();
            if (result.HasConnectionError)
            {
                ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                {
                    Message = LanguageManager.String("Serwer_Info2")
                });
                HasConnectionErrorEvent?.Invoke();
            }
            else if (result.HasError)
            {
                ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                {
                    Message = result.LocalizedError
                });
            }
            else if (result.Result.HasErrors)
            {
                ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                {
                    Message = LanguageManager.Current.GetString(result.Result.Errors[0].Message)
                });
            }
            else if (result.Result.Identity == 0)
            {
                ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                {
                    Message = LanguageProvider.GetString("Log_Info6")
                });
            }
            else
            {
                UsersListChanged?.Invoke();
            }

            IsBusyHandler?.Invoke(isBusy: false);
        }

        /// <summary>
        /// Asynchronous. Success raises WebOperationSuccessful, and a server error reports the
        /// first error's member as Property together with its localized message.
        /// </summary>
        public void ResetPassword(int userId)
        {
            IsBusyHandler?.Invoke(isBusy: true);
            var service = _userService.ResetPassword(userId);
            service.Completed += delegate (object sender, ServiceInvokerResult<UserWebServiceResult> result)
            {
                if (result.HasConnectionError)
                {
                    ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                    {
                        Message = LanguageManager.String("Serwer_Info2")
                    });
                    HasConnectionErrorEvent?.Invoke();
                }
                else if (result.HasError)
                {
                    ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                    {
                        Message = result.LocalizedError
                    });
                }
                else
                {
                    UserWebServiceResult model = result.Result;
                    if (model.HasErrors)
                    {
                        ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                        {
                            Property = model.Errors[0].Member,
                            Message = LanguageManager.Current.GetString(model.Errors[0].Message)
                        });
                    }
                    else
                    {
                        WebOperationSuccessful?.Invoke();
                    }
                }

                IsBusyHandler?.Invoke(isBusy: false);
            };
            service.Invoke();
        }

        /// <summary>
        /// Fetches the employee list, publishes it through UsersListUpdate and then reports success
        /// or failure to callback. Busy is cleared as soon as the result arrives, before errors or
        /// the list are published.
        /// </summary>
        public void GetUsers(bool onlyActive, Action<bool> callback)
        {
            IsBusyHandler?.Invoke(isBusy: true);
            var service = _userService.GetUserViews();
            service.Completed += delegate (object s, ServiceInvokerResult<EmployeeLightViewResult> result)
            {
                IsBusyHandler?.Invoke(isBusy: false);
                if (result.HasConnectionError)
                {
                    ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                    {
                        Message = LanguageManager.String("Serwer_Info2")
                    });
                    HasConnectionErrorEvent?.Invoke();
                    callback?.Invoke(false);
                }
                else if (result.HasError)
                {
                    ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                    {
                        Message = result.LocalizedError
                    });
                    callback?.Invoke(false);
                }
                else
                {
                    EmployeeLightViewResult model = result.Result;
                    if (model.HasErrors)
                    {
                        ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                        {
                            Property = model.Errors[0].Member,
                            Message = LanguageManager.Current.GetString(model.Errors[0].Message)
                        });
                        callback?.Invoke(false);
                    }
                    else
                    {
                        // Duplicates are removed using EmployeeLightView's equality, and null is
                        // published when the result has no list. Distinct and the onlyActive
                        // filter are deferred, so they run when handlers enumerate the sequence.
                        IEnumerable<EmployeeLightView> employees = model?.Employees?.Distinct();
                        UsersListUpdate?.Invoke(onlyActive ? employees?.Where((EmployeeLightView u) => u.IsActive) : employees);
                        callback?.Invoke(true);
                    }
                }
            };
            service.Invoke();
        }

        /// <summary>
        /// Same pattern as GetUsers for user permissions: they are published through
        /// PermissionsListUpdate after Distinct drops duplicates, and a missing list is published
        /// as null.
        /// </summary>
        public void GetUsersPermissions(Action<bool> callback)
        {
            IsBusyHandler?.Invoke(isBusy: true);
            var service = _userService.GetUsersPermissions();
            service.Completed += delegate (object s, ServiceInvokerResult<UsersPermissionsResult> result)
            {
                IsBusyHandler?.Invoke(isBusy: false);
                if (result.HasConnectionError)
                {
                    ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                    {
                        Message = LanguageManager.String("Serwer_Info2")
                    });
                    HasConnectionErrorEvent?.Invoke();
                    callback?.Invoke(false);
                }
                else if (result.HasError)
                {
                    ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                    {
                        Message = result.LocalizedError
                    });
                    callback?.Invoke(false);
                }
                else
                {
                    UsersPermissionsResult model = result.Result;
                    if (model.HasErrors)
                    {
                        ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                        {
                            Property = model.Errors[0].Member,
                            Message = LanguageManager.Current.GetString(model.Errors[0].Message)
                        });
                        callback?.Invoke(false);
                    }
                    else
                    {
                        IEnumerable<UserPermission> permissions = model?.UsersPermissions?.Distinct();
                        PermissionsListUpdate?.Invoke(permissions);
                        callback?.Invoke(true);
                    }
                }
            };
            service.Invoke();
        }

        /// <summary>
        /// Same pattern for application credential configurations, except that the list is
        /// materialized with ToList and duplicates are kept.
        /// </summary>
        public void GetApplicationCredentialsConfigurations(Action<bool> callback)
        {
            IsBusyHandler?.Invoke(isBusy: true);
            var service = _userService.GetApplicationCredentialsConfigurations();
            service.Completed += delegate (object e, ServiceInvokerResult<ApplicationCredentialsConfigurationsResult> result)
            {
                IsBusyHandler?.Invoke(isBusy: false);
                if (result.HasConnectionError)
                {
                    ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                    {
                        Message = LanguageManager.String("Serwer_Info2")
                    });
                    HasConnectionErrorEvent?.Invoke();
                    callback?.Invoke(false);
                }
                else if (result.HasError)
                {
                    ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                    {
                        Message = result.LocalizedError
                    });
                    callback?.Invoke(false);
                }
                else
                {
                    ApplicationCredentialsConfigurationsResult model = result.Result;
                    if (model.HasErrors)
                    {
                        ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                        {
                            Property = model.Errors[0].Member,
                            Message = LanguageManager.Current.GetString(model.Errors[0].Message)
                        });
                        callback?.Invoke(false);
                    }
                    else
                    {
                        List<ApplicationCredentialsConfiguration> pConfs = model?.ApplicationCredentialsConfigurations?.ToList();
                        ApplicationCredentialsConfigurationsListUpdate?.Invoke(pConfs);
                        callback?.Invoke(true);
                    }
                }
            };
            service.Invoke();
        }

        /// <summary>
        /// Changes the current user's password synchronously, like AddUser. Null arguments throw
        /// before busy is raised, an Identity of 0 is treated as failure, and otherwise
        /// WebOperationSuccessful is raised.
        /// </summary>
        public void ChangePassword(string oldPassword, string newPassword)
        {
            if (oldPassword == null)
            {
                throw new ArgumentNullException(nameof(oldPassword));
            }

            if (newPassword == null)
            {
                throw new ArgumentNullException(nameof(newPassword));
            }

            IsBusyHandler?.Invoke(isBusy: true);
            ServiceInvokerResult<UserWebServiceResult> result = _userService.ChangeCurrentUserPassword(oldPassword, newPassword).InvokeAndWait();
            if (result.HasConnectionError)
            {
                ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                {
                    Message = LanguageManager.String("Serwer_Info2")
                });
                HasConnectionErrorEvent?.Invoke();
            }
            else if (result.HasError)
            {
                ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                {
                    Message = result.LocalizedError
                });
            }
            else if (result.Result.HasErrors)
            {
                ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                {
                    Message = LanguageManager.Current.GetString(result.Result.Errors[0].Message)
                });
            }
            else if (result.Result.Identity == 0)
            {
                ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                {
                    Message = LanguageProvider.GetString("Log_Info8")
                });
            }
            else
            {
                WebOperationSuccessful?.Invoke();
            }

            IsBusyHandler?.Invoke(isBusy: false);
        }

        /// <summary>
        /// Validates a licence key with the authentication service. On success the confirmed key is
        /// stored in LicenceGuid before LicenceIsValidated is raised, so handlers can read it.
        /// </summary>
        public void CheckLicence(Guid guid)
        {
            IsBusyHandler?.Invoke(isBusy: true);
            ServiceInvoker<LicenseCheckServiceResult> service = AuthServiceManager.CheckLicence(guid);
            service.Completed += delegate (object sender, ServiceInvokerResult<LicenseCheckServiceResult> result)
            {
                // Cleared first so every failure branch leaves no licence recorded, including one
                // validated earlier.
                LicenceGuid = null;
                if (result.HasConnectionError)
                {
                    ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                    {
                        Message = LanguageManager.String("Serwer_Info2")
                    });
                    HasConnectionErrorEvent?.Invoke();
                }
                else if (result.HasError)
                {
                    ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                    {
                        Message = result.LocalizedError
                    });
                }
                else
                {
                    LicenseCheckServiceResult model = result.Result;
                    if (model.HasErrors)
                    {
                        ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                        {
                            Property = model.Errors[0].Member,
                            Message = LanguageManager.Current.GetString(model.Errors[0].Message)
                        });
                    }
                    else
                    {
                        LicenceGuid = model.License.KeyLicense;
                        LicenceIsValidated?.Invoke();
                    }
                }

                IsBusyHandler?.Invoke(isBusy: false);
            };
            service.Invoke();
        }

        /// <summary>
        /// Requests a password reminder for the login and email; the result checks match
        /// ChangePassword, including the Identity 0 failure reported with the same message key.
        /// </summary>
        public void PasswordRemind(string login, string email)
        {
            IsBusyHandler?.Invoke(isBusy: true);
            ServiceInvoker<UserWebServiceResult> service = _userService.RemindPassword(login, email);
            service.Completed += delegate (object sender, ServiceInvokerResult<UserWebServiceResult> result)
            {
                if (result.HasConnectionError)
                {
                    ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                    {
                        Message = LanguageManager.String("Serwer_Info2")
                    });
                    HasConnectionErrorEvent?.Invoke();
                }
                else if (result.HasError)
                {
                    ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                    {
                        Message = result.LocalizedError
                    });
                }
                else
                {
                    UserWebServiceResult webServiceResult = result.Result;
                    if (webServiceResult.HasErrors)
                    {
                        ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                        {
                            Message = LanguageManager.Current.GetString(webServiceResult.Errors[0].Message)
                        });
                    }
                    else if (result.Result.Identity == 0)
                    {
                        ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                        {
                            Message = LanguageProvider.GetString("Log_Info8")
                        });
                    }
                    else
                    {
                        WebOperationSuccessful?.Invoke();
                    }
                }

                IsBusyHandler?.Invoke(isBusy: false);
            };
            service.Invoke();
        }

        /// <summary>
        /// isActive is the user's current state; the service receives its negation, so passing true
        /// sends false.
        /// </summary>
        public void ToggleUserActive(int id, bool isActive)
        {
            ServiceInvoker<UserWebServiceResult> service = _userService.ToggleUserActive(id, !isActive);
            service.Completed += delegate (object sender, ServiceInvokerResult<UserWebServiceResult> result)
            {
                if (result.HasConnectionError)
                {
                    ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                    {
                        Message = LanguageManager.String("Serwer_Info2")
                    });
                    HasConnectionErrorEvent?.Invoke();
                }
                else
                {
                    if (result.HasError)
                    {
                        ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                        {
                            Message = result.LocalizedError
                        });
                    }
                    else if (result.Result.HasErrors)
                    {
                        ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                        {
                            Message = LanguageManager.Current.GetString(result.Result.Errors[0].Message)
                        });
                    }

                    // Raised for every outcome except a connection error, including errors; this
                    // method raises no busy events.
                    UsersListChanged?.Invoke();
                }
            };
            service.Invoke();
        }

        /// <summary>
        /// Ends all sessions of the given employee on the server; like ToggleUserActive it raises
        /// no busy events, and success raises WebOperationSuccessful.
        /// </summary>
        public void KillEmployeeSessions(int userId)
        {
            ServiceInvoker<UserWebServiceResult> service = _userService.KillEmployeeSessions(userId);
            service.Completed += delegate (object sender, ServiceInvokerResult<UserWebServiceResult> result)
            {
                if (result.HasConnectionError)
                {
                    ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                    {
                        Message = LanguageManager.String("Serwer_Info2")
                    });
                    HasConnectionErrorEvent?.Invoke();
                }
                else if (result.HasError)
                {
                    ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                    {
                        Message = result.LocalizedError
                    });
                }
                else if (result.Result.HasErrors)
                {
                    ErrorOccured?.Invoke(result, new WebServiceExceptionEventArgs
                    {
                        Message = LanguageManager.Current.GetString(result.Result.Errors[0].Message)
                    });
                }
                else
                {
                    WebOperationSuccessful?.Invoke();
                }
            };
            service.Invoke();
        }

        /// <summary>
        /// Copies the light view's fields one by one into a full EmployeeView and attaches the
        /// given permission infos, which stay null when none are passed; user itself must not be
        /// null because its members are read directly.
        /// </summary>
        public EmployeeView FromEmployeeLightView(EmployeeLightView user, PermissionsProfileInfo[] permissionProfileInfos = null)
        {
            return new EmployeeView
            {
                UserName = user.UserName,
                BuildingNumber = user.BuildingNumber,
                City = user.City,
                Email = user.Email,
                FirstName = user.FirstName,
                Id = user.Id,
                InstitutionName = user.InstitutionName,
                IsActive = user.IsActive,
                IsSuperVisor = user.IsSuperVisor,
                IsAdmin = user.IsAdmin,
                IsUser = user.IsUser,
                LastName = user.LastName,
                PremisesNumber = user.PremisesNumber,
                Phone = user.Phone,
                PostCode = user.PostCode,
                Street = user.Street,
                InsertDate = user.InsertDate,
                LastLoginDate = user.LastLoginDate,
                LastActivityDate = user.LastActivityDate,
                CreatorId = user.CreatorId,
                Comment = user.Comment,
                PermissionProfileInfos = permissionProfileInfos
            };
        }
    }
}
