/*
 * Wraps calls to the authentication web service in ServiceInvoker objects: login, logout for a
 * given or the current session, licence check and supervisor registration. Each credential carries
 * a Crc from Md5Converter, built from user name plus password for login and from the session id
 * string for logout. The login, licence and register methods create the client inside the lambda,
 * so nothing runs until the invoker is invoked. The Logout methods build their credentials and
 * client immediately, so a bad session id throws on the call itself.
 */
using System;
using System.Globalization;

namespace At.Application.Core.Manager
{
    /// <summary>
    /// Klasa służąca obsłudze usług autoryzacyjnych.
    /// </summary>
    internal class AuthServiceManager
    {
        /// <summary>
        /// Funkcja służąca do autoryzacji użytkownika.
        /// </summary>
        /// <param name="userName">Nazwa użytkownika.</param>
        /// <param name="password">Hasło.</param>
        /// <param name="clearSessions">Czy zamknąć wszystkie procesy dla użytkownika.</param>
        public static Services.ServiceInvoker<AuthenticationService.LoginServiceResult> UserLoginByUserPassword(string userName, string password, bool clearSessions = false)
        {
            // Hash, client and header are all built only when the invoker runs, so the application
            // guid is read at that moment.
            return new Services.ServiceInvoker<AuthenticationService.LoginServiceResult>(() =>
            {
                // A null user name or password throws ArgumentNullException here, inside the
                // invoker, not when this method is called.
                var crcpass = Helpers.Md5Converter.GetHash(userName, password);
                var client = Services.WebServiceConnector.GetAuthServiceClient();
                var secureHeader = new AuthenticationService.SecuredWebServiceHeader
                {
                    Crc = crcpass,
                    Password = password,
                    UserName = userName,
                    AppIdentifier = Model.Main.Current.ApplicationGuid
                };
                // The current UI culture name, e.g. pl-PL, is passed along with the header and the
                // clear-sessions flag.
                return client.LoginByUserName(secureHeader, clearSessions, CultureInfo.CurrentUICulture.Name);
            });
        }

        /// <summary>
        /// Funkcja służąca wylogowaniu użytkownika o przekazanej sesji.
        /// </summary>
        /// <param name="loginSessionId">Sesja do wylogowania.</param>
        public static Services.ServiceInvoker<AuthenticationService.WebServiceResult> Logout(string loginSessionId)
        {
            // Guid.Parse throws before any invoker exists when the id is null or not a valid guid
            // string; the Crc is computed from the id text as given.
            var credentials = new AuthenticationService.SoapSessionCredentials()
            {
                SessionId = Guid.Parse(loginSessionId),
                Crc = Helpers.Md5Converter.CalculateCrc(loginSessionId)
            };

            var service = Services.WebServiceConnector.GetAuthServiceClient();

            // Only the Logout request itself is deferred to the invoker.
            return new Services.ServiceInvoker<AuthenticationService.WebServiceResult>(() => service.Logout(credentials));
        }

        /// <summary>
        /// Funkcja służąca do wylogowywania użytkownika.
        /// </summary>
        public static Services.ServiceInvoker<AuthenticationService.WebServiceResult> Logout()
        {
            // Reads the current user's session id twice; CurrentUser must be set and hold a valid
            // guid string, or this throws immediately.
            var credentials = new AuthenticationService.SoapSessionCredentials
            {
                SessionId = Guid.Parse(UserManager.Current.CurrentUser.LoginSessionId),
                Crc = Helpers.Md5Converter.CalculateCrc(UserManager.Current.CurrentUser.LoginSessionId)
            };

            var service = Services.WebServiceConnector.GetAuthServiceClient();

            return new Services.ServiceInvoker<AuthenticationService.WebServiceResult>(() => service.Logout(credentials));
        }

        /// <summary>
        /// Funkcja służąca sprawdzaniu licencji.
        /// </summary>
        /// <param name="licence">Sprawdzany guid.</param>
        public static Services.ServiceInvoker<AuthenticationService.LicenseCheckServiceResult> CheckLicence(Guid licence)
        {
            // The client is created inside the lambda, so the licence check contacts the service
            // only when invoked.
            return new Services.ServiceInvoker<AuthenticationService.LicenseCheckServiceResult>(() => Services.WebServiceConnector.GetAuthServiceClient()
                .CheckIsLicenseUsed(licence));
        }

        /// <summary>
        /// Funkcja służąca dodawaniu nowego przełożonego.
        /// </summary>
        /// <param name="supervisor">Dodawany przełożony.</param>
        /// <param name="licens">Klucz licencyjny.</param>
        public static Services.ServiceInvoker<AuthenticationService.WebServiceResult> AddSupervisor(AuthenticationService.RegisterModel supervisor, Guid licens)
        {
            return new Services.ServiceInvoker<AuthenticationService.WebServiceResult>(() => Services.WebServiceConnector.GetAuthServiceClient().Register(supervisor, licens));
        }
    }
}
