/*
 * Creates SOAP clients for the authorization, users and log services over HTTPS, taking the host
 * from the application's Domain setting. The log service may instead go to a fixed test host,
 * chosen from the computer's Active Directory domain and site. Each factory first registers the
 * certificate callback on the process-wide ServicePointManager.
 */
using At.Application.Core.AuthenticationService;
using At.Application.Core.Languages;
using At.Application.Core.LogService;
using At.Application.Core.Manager;
using At.Application.Core.UserService;
using System;
using System.DirectoryServices.ActiveDirectory;
using System.Net;
using System.Net.Security;
using System.ServiceModel;
using System.Security.Cryptography.X509Certificates;

namespace At.Application.Core.Services
{
    internal static class WebServiceConnector
    {
        private const string AuthServiceAddress = "https://{0}/Services/AT.AuthorizationService.asmx";

        private const string UserServiceAddress = "https://{0}/Services/AT.UsersService.asmx";

        private const string LogServiceAddress = "https://{0}/Services/AT.LogService.asmx";

        private static string GetLogAdress()
        {
            string adres = null;
            string domainName = null;
            string serwerName = null;
            // Any lookup failure, such as the computer not being joined to a domain, is swallowed
            // and leaves both names null.
            try
            {
                Domain dom = Domain.GetComputerDomain();
                domainName = dom?.Name;
                serwerName = dom.InfrastructureRoleOwner.SiteName;
            }
            catch (Exception e)
            {

            }
            // The ?? "" turns a null name into a mismatch, so both the domain and the site must
            // match to use the test host; otherwise the Domain setting is used.
            if ((domainName ?? "") == "corp.example" && (serwerName ?? "") == "Slupsk")
            {
                adres = "authorizationtest1.corp.example";
            }
            else
            {
                adres = GetDomainAddress();
            }
            return adres;
        }

        /// <summary>
        /// Accepts a server certificate only when the SSL policy check reports no error.
        /// </summary>
        private static bool custmCertVer(object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors error)
        {
            return error == SslPolicyErrors.None;
        }

        internal static string GetDomainAddress()
        {
            return ApplicationSettings.Current.Domain.ToString();
        }

        internal static AT_AuthorizationServiceSoapClient GetAuthServiceClient()
        {
            string address = string.Format(AuthServiceAddress, GetDomainAddress());

            // Removing before adding keeps a single copy of the callback on the static delegate
            // however many clients are made; removing a handler that is not registered does
            // nothing.
            ServicePointManager.ServerCertificateValidationCallback -= custmCertVer;
            ServicePointManager.ServerCertificateValidationCallback += custmCertVer;


            // The first argument names the client endpoint configuration, whose binding is used
            // together with the address built here.
            return new AT_AuthorizationServiceSoapClient("AT_AuthorizationServiceSoap", new EndpointAddress(address));
        }

        internal static AT_UsersServiceSoapClient GetUserServiceClient()
        {
            string address = string.Format(UserServiceAddress, GetDomainAddress());

            ServicePointManager.ServerCertificateValidationCallback -= custmCertVer;
            ServicePointManager.ServerCertificateValidationCallback += custmCertVer;

            return new AT_UsersServiceSoapClient("AT_UsersServiceSoap", new EndpointAddress(address));
        }

        internal static AT_LogServiceSoapClient GetLogServiceClient()
        {
            string logAdres = GetLogAdress();
            string address = string.Format(LogServiceAddress, logAdres);

            ServicePointManager.ServerCertificateValidationCallback -= custmCertVer;
            ServicePointManager.ServerCertificateValidationCallback += custmCertVer;

            return new AT_LogServiceSoapClient("AT_LogServiceSoap", new EndpointAddress(address));
        }
    }
}
