// The users service's WCF client proxy, as svcutil declares it.
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace At.Application.Core.UserService
{
    public partial class AT_UsersServiceSoapClient : ClientBase<AT_UsersServiceSoap>, AT_UsersServiceSoap
    {
        /// <summary>
        /// Takes the binding and address from the client endpoint configured for the
        /// AT_UsersServiceSoap contract.
        /// </summary>
        public AT_UsersServiceSoapClient()
        {
        }

        /// <summary>
        /// Reads the binding and behaviours from the named endpoint configuration and uses
        /// remoteAddress in place of the configured address.
        /// </summary>
        public AT_UsersServiceSoapClient(string endpointConfigurationName, EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        /// <summary>
        /// Builds the client entirely in code, so no configuration entry is needed.
        /// </summary>
        public AT_UsersServiceSoapClient(Binding binding, EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Explicit members like this one send the whole message contract over Channel. The public
        /// overloads build the request and call through them.
        /// </summary>
        GetEmployeeViewWithPaginationResponse AT_UsersServiceSoap.GetEmployeeViewWithPagination(GetEmployeeViewWithPaginationRequest request)
        {
            return Channel.GetEmployeeViewWithPagination(request);
        }

        /// <summary>
        /// Wraps the arguments into a request message, with the credentials in the SOAP header and
        /// pageNumber and pageSize in the body, then returns the single result member. Exceptions
        /// from the channel are not caught here.
        /// </summary>
        public EmployeeLightViewResult GetEmployeeViewWithPagination(SoapSessionCredentials SoapSessionCredentials, int pageNumber, int pageSize)
        {
            var request = new GetEmployeeViewWithPaginationRequest();
            request.SoapSessionCredentials = SoapSessionCredentials;
            request.pageNumber = pageNumber;
            request.pageSize = pageSize;
            // The explicit member can be reached only through the interface type; without the
            // cast, only the three-argument overload is visible and this call would not compile.
            return ((AT_UsersServiceSoap)this).GetEmployeeViewWithPagination(request).GetEmployeeViewWithPaginationResult;
        }

        GetCreatorEmployeeViewResponse AT_UsersServiceSoap.GetCreatorEmployeeView(GetCreatorEmployeeViewRequest request)
        {
            return Channel.GetCreatorEmployeeView(request);
        }

        /// <summary>
        /// Sends only the session header; the body is the empty wrapper element.
        /// </summary>
        public EmployeeLightViewResult GetCreatorEmployeeView(SoapSessionCredentials SoapSessionCredentials)
        {
            var request = new GetCreatorEmployeeViewRequest();
            request.SoapSessionCredentials = SoapSessionCredentials;
            return ((AT_UsersServiceSoap)this).GetCreatorEmployeeView(request).GetCreatorEmployeeViewResult;
        }

        GetEmployeeViewResponse AT_UsersServiceSoap.GetEmployeeView(GetEmployeeViewRequest request)
        {
            return Channel.GetEmployeeView(request);
        }

        /// <summary>
        /// The result is typed as the base WebServiceResult, so without a cast callers see only
        /// HasErrors, Errors, UserNotLogged and Identity.
        /// </summary>
        public WebServiceResult GetEmployeeView(SoapSessionCredentials SoapSessionCredentials, int userId)
        {
            var request = new GetEmployeeViewRequest();
            request.SoapSessionCredentials = SoapSessionCredentials;
            request.userId = userId;
            return ((AT_UsersServiceSoap)this).GetEmployeeView(request).GetEmployeeViewResult;
        }

        AddEmployeeResponse AT_UsersServiceSoap.AddEmployee(AddEmployeeRequest request)
        {
            return Channel.AddEmployee(request);
        }

        /// <summary>
        /// employee, permissionsProfiles and generatePassword become body elements in that order,
        /// under the session header.
        /// </summary>
        public WebServiceResult AddEmployee(SoapSessionCredentials SoapSessionCredentials, AddEmployee employee, PermissionsProfileUpdate[] permissionsProfiles, bool generatePassword)
        {
            var request = new AddEmployeeRequest();
            request.SoapSessionCredentials = SoapSessionCredentials;
            request.employee = employee;
            request.permissionsProfiles = permissionsProfiles;
            request.generatePassword = generatePassword;
            return ((AT_UsersServiceSoap)this).AddEmployee(request).AddEmployeeResult;
        }

        EditEmployeeResponse AT_UsersServiceSoap.EditEmployee(EditEmployeeRequest request)
        {
            return Channel.EditEmployee(request);
        }

        /// <summary>
        /// Same shape as AddEmployee without generatePassword: the employee and its profile list
        /// are the two body elements.
        /// </summary>
        public WebServiceResult EditEmployee(SoapSessionCredentials SoapSessionCredentials, UpdateEmployee employee, PermissionsProfileUpdate[] permissionsProfiles)
        {
            var request = new EditEmployeeRequest();
            request.SoapSessionCredentials = SoapSessionCredentials;
            request.employee = employee;
            request.permissionsProfiles = permissionsProfiles;
            return ((AT_UsersServiceSoap)this).EditEmployee(request).EditEmployeeResult;
        }

        UserActiveChangeResponse AT_UsersServiceSoap.UserActiveChange(UserActiveChangeRequest request)
        {
            return Channel.UserActiveChange(request);
        }

        /// <summary>
        /// One call covers both directions; isActive, true or false, is the second body element
        /// after userId.
        /// </summary>
        public WebServiceResult UserActiveChange(SoapSessionCredentials SoapSessionCredentials, int userId, bool isActive)
        {
            var request = new UserActiveChangeRequest();
            request.SoapSessionCredentials = SoapSessionCredentials;
            request.userId = userId;
            request.isActive = isActive;
            return ((AT_UsersServiceSoap)this).UserActiveChange(request).UserActiveChangeResult;
        }

        UserPasswordChangeResponse AT_UsersServiceSoap.UserPasswordChange(UserPasswordChangeRequest request)
        {
            return Channel.UserPasswordChange(request);
        }

        /// <summary>
        /// newPassword comes first both here and in the body, so swapping the arguments at a call
        /// site swaps them on the wire.
        /// </summary>
        public WebServiceResult UserPasswordChange(SoapSessionCredentials SoapSessionCredentials, string newPassword, string oldPassword)
        {
            var request = new UserPasswordChangeRequest();
            request.SoapSessionCredentials = SoapSessionCredentials;
            request.newPassword = newPassword;
            request.oldPassword = oldPassword;
            return ((AT_UsersServiceSoap)this).UserPasswordChange(request).UserPasswordChangeResult;
        }

        KillUserSessionResponse AT_UsersServiceSoap.KillUserSession(KillUserSessionRequest request)
        {
            return Channel.KillUserSession(request);
        }

        /// <summary>
        /// Besides the session header, only the target userId is sent.
        /// </summary>
        public WebServiceResult KillUserSession(SoapSessionCredentials SoapSessionCredentials, int userId)
        {
            var request = new KillUserSessionRequest();
            request.SoapSessionCredentials = SoapSessionCredentials;
            request.userId = userId;
            return ((AT_UsersServiceSoap)this).KillUserSession(request).KillUserSessionResult;
        }

        UserPasswordResetResponse AT_UsersServiceSoap.UserPasswordReset(UserPasswordResetRequest request)
        {
            return Channel.UserPasswordReset(request);
        }

        /// <summary>
        /// Same shape as KillUserSession: the session header plus one userId.
        /// </summary>
        public WebServiceResult UserPasswordReset(SoapSessionCredentials SoapSessionCredentials, int userId)
        {
            var request = new UserPasswordResetRequest();
            request.SoapSessionCredentials = SoapSessionCredentials;
            request.userId = userId;
            return ((AT_UsersServiceSoap)this).UserPasswordReset(request).UserPasswordResetResult;
        }

        GetApplicationCredentialsConfigurationsResponse AT_UsersServiceSoap.GetApplicationCredentialsConfigurations(GetApplicationCredentialsConfigurationsRequest request)
        {
            return Channel.GetApplicationCredentialsConfigurations(request);
        }

        /// <summary>
        /// Returns the derived result whose ApplicationCredentialsConfigurations list each
        /// application's profiles and MaxSessionLenghtHours.
        /// </summary>
        public ApplicationCredentialsConfigurationsResult GetApplicationCredentialsConfigurations(SoapSessionCredentials SoapSessionCredentials)
        {
            var request = new GetApplicationCredentialsConfigurationsRequest();
            request.SoapSessionCredentials = SoapSessionCredentials;
            return ((AT_UsersServiceSoap)this).GetApplicationCredentialsConfigurations(request).GetApplicationCredentialsConfigurationsResult;
        }

        GetUsersPermissionsNamesResponse AT_UsersServiceSoap.GetUsersPermissionsNames(GetUsersPermissionsNamesRequest request)
        {
            return Channel.GetUsersPermissionsNames(request);
        }

        /// <summary>
        /// Returns the derived UsersPermissionsResult, so UsersPermissions is available without a
        /// cast.
        /// </summary>
        public UsersPermissionsResult GetUsersPermissionsNames(SoapSessionCredentials SoapSessionCredentials)
        {
            var request = new GetUsersPermissionsNamesRequest();
            request.SoapSessionCredentials = SoapSessionCredentials;
            return ((AT_UsersServiceSoap)this).GetUsersPermissionsNames(request).GetUsersPermissionsNamesResult;
        }

        GetFreeLicenseKeysResponse AT_UsersServiceSoap.GetFreeLicenseKeys(GetFreeLicenseKeysRequest request)
        {
            return Channel.GetFreeLicenseKeys(request);
        }

        /// <summary>
        /// As with GetEmployeeView, the declared result is the base type.
        /// </summary>
        public WebServiceResult GetFreeLicenseKeys(SoapSessionCredentials SoapSessionCredentials)
        {
            var request = new GetFreeLicenseKeysRequest();
            request.SoapSessionCredentials = SoapSessionCredentials;
            return ((AT_UsersServiceSoap)this).GetFreeLicenseKeys(request).GetFreeLicenseKeysResult;
        }

        /// <summary>
        /// Unlike the other operations, this goes straight to the channel with plain parameters. It
        /// uses no request wrapper and no SoapSessionCredentials header, so no session is sent with
        /// it.
        /// </summary>
        public WebServiceResult PasswordRemind(string email, string userName)
        {
            return Channel.PasswordRemind(email, userName);
        }

        /// <summary>
        /// Also sent without session credentials; licenseKey is a Guid passed beside the
        /// RegisterModel.
        /// </summary>
        public WebServiceResult Register(RegisterModel registerModel, Guid licenseKey)
        {
            return Channel.Register(registerModel, licenseKey);
        }
    }
}
