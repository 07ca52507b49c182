// The users service's message and data types, as a WCF client proxy (svcutil, with data binding) declares them.
using System;
using System.ComponentModel;
using System.ServiceModel;
using System.Xml.Serialization;

namespace At.Application.Core.UserService
{
    /// <summary>
    /// Holds the XML namespace shared by every data type and message part below. A different value
    /// would stop elements from matching what the service sends and expects.
    /// </summary>
    internal static class Ns
    {
        public const string Value = "http://service.example/Webservices";
    }

    [XmlType(Namespace = Ns.Value)]
    public partial class SoapSessionCredentials
    {
        /// <summary>
        /// Together with Crc, sent as a SOAP header on every request that has a
        /// SoapSessionCredentials member.
        /// </summary>
        public Guid SessionId { get; set; }
        /// <summary>
        /// XmlSerializer writes the array as base64 text; a null array leaves the element out.
        /// </summary>
        public byte[] Crc { get; set; }
    }

    [XmlType(Namespace = Ns.Value)]
    public partial class ErrorMessage
    {
        public string Member { get; set; }
        /// <summary>
        /// One entry of WebServiceResult.Errors, pairing Member with this text.
        /// </summary>
        public string Message { get; set; }
    }

    [XmlType(Namespace = Ns.Value)]
    [XmlInclude(typeof(EmployeeLightViewResult))]
    [XmlInclude(typeof(UsersPermissionsResult))]
    [XmlInclude(typeof(ApplicationCredentialsConfigurationsResult))]
    public partial class WebServiceResult
    {
        /// <summary>
        /// Every result type derives from this class, so HasErrors, Errors and UserNotLogged can be
        /// checked the same way after any call. The XmlInclude attributes on the class let the
        /// serializer read a derived result where the base type is declared.
        /// </summary>
        public bool HasErrors { get; set; }
        /// <summary>
        /// Null when the element is missing from the response, so check for null before iterating
        /// even when HasErrors is set.
        /// </summary>
        public ErrorMessage[] Errors { get; set; }
        public bool UserNotLogged { get; set; }
        /// <summary>
        /// Apart from the error members, this integer is the only value that a base-typed result
        /// brings back.
        /// </summary>
        public int Identity { get; set; }
    }

    [XmlType(Namespace = Ns.Value)]
    public partial class EmployeeLightViewResult : WebServiceResult
    {
        /// <summary>
        /// Each element is the light view, which has no permission profiles.
        /// </summary>
        public EmployeeLightView[] Employees { get; set; }
    }

    [XmlType(Namespace = Ns.Value)]
    public partial class UsersPermissionsResult : WebServiceResult
    {
        public UserPermission[] UsersPermissions { get; set; }
    }

    [XmlType(Namespace = Ns.Value)]
    public partial class ApplicationCredentialsConfigurationsResult : WebServiceResult
    {
        /// <summary>
        /// One entry per application, each with its own profiles and MaxSessionLenghtHours.
        /// </summary>
        public ApplicationCredentialsConfiguration[] ApplicationCredentialsConfigurations { get; set; }
    }

    [XmlType(Namespace = Ns.Value)]
    public partial class SystemRole
    {
        /// <summary>
        /// Sent nested inside AddEmployee.SystemRole.
        /// </summary>
        public int Id { get; set; }
        public string Name { get; set; }
    }

    [XmlType(Namespace = Ns.Value)]
    public partial class RegisterModel
    {
        /// <summary>
        /// Sent by Register, which, like PasswordRemind, carries no session header.
        /// </summary>
        public string UserName { get; set; }
        public string Password { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string InstitutionName { get; set; }
        public string Street { get; set; }
        public string BuildingNumber { get; set; }
        public string PremisesNumber { get; set; }
        public string PostCode { get; set; }
        public string City { get; set; }
    }

    [XmlType(Namespace = Ns.Value)]
    public partial class UpdateEmployee
    {
        /// <summary>
        /// Has no Password, IsActive or SystemRole, so an edit cannot change these through this
        /// type; activity and passwords have their own operations.
        /// </summary>
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string InstitutionName { get; set; }
        public string Street { get; set; }
        public string BuildingNumber { get; set; }
        public string PremisesNumber { get; set; }
        public string PostCode { get; set; }
        public string City { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// IsNullable writes a null value as an element marked xsi:nil instead of leaving it out,
        /// and reads such an element back as null.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public int? CreatorId { get; set; }
    }

    [XmlType(Namespace = Ns.Value)]
    public partial class AddEmployee
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// A plain bool, so false is written out rather than omitted.
        /// </summary>
        public bool IsActive { get; set; }
        /// <summary>
        /// Serialized as a nested element holding the role's Id and Name.
        /// </summary>
        public SystemRole SystemRole { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string InstitutionName { get; set; }
        public string Street { get; set; }
        public string BuildingNumber { get; set; }
        public string PremisesNumber { get; set; }
        public string PostCode { get; set; }
        public string City { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// Same xsi:nil handling as UpdateEmployee.CreatorId.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public int? CreatorId { get; set; }
    }

    [XmlType(Namespace = Ns.Value)]
    public partial class PermissionsProfileUpdate
    {
        public Guid ApplicationIdentifier { get; set; }
        /// <summary>
        /// A null id is sent as xsi:nil, so the element is present but has no profile value.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public int? PermissionsProfileId { get; set; }
        /// <summary>
        /// A plain int, so it is always sent; 0 goes out as 0 rather than being omitted.
        /// </summary>
        public int SessionLenght { get; set; }
    }

    [XmlType(Namespace = Ns.Value)]
    public partial class PermissionsProfile
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    [XmlType(Namespace = Ns.Value)]
    public partial class UserPermission
    {
        public int UserId { get; set; }
        public Guid ApplicationId { get; set; }
        [XmlElement(IsNullable = true)]
        public int? PermissionProfileId { get; set; }
        public string PermissionProfileName { get; set; }
        public int SessionLenght { get; set; }
    }

    [XmlType(Namespace = Ns.Value)]
    public partial class ApplicationCredentialsConfiguration
    {
        public Guid AppIdentifier { get; set; }
        public string AppName { get; set; }
        public int MaxSessionLenghtHours { get; set; }
        /// <summary>
        /// The profiles configured for this application, each given as an Id and Name pair.
        /// </summary>
        public PermissionsProfile[] PermissionsProfileConfigurations { get; set; }
    }

    [XmlType(Namespace = Ns.Value)]
    public partial class PermissionsProfileInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields let each setter store the value first and then raise PropertyChanged.
        /// </summary>
        private Guid? _applicationId;
        private string _applicationName;
        private int? _permissionsProfileId;
        private string _permissionsProfileName;
        private int _sessionLenght;

        public event PropertyChangedEventHandler PropertyChanged;

        [XmlElement(IsNullable = true)]
        public Guid? ApplicationId { get => _applicationId; set { _applicationId = value; RaisePropertyChanged(nameof(ApplicationId)); } }
        public string ApplicationName { get => _applicationName; set { _applicationName = value; RaisePropertyChanged(nameof(ApplicationName)); } }
        [XmlElement(IsNullable = true)]
        public int? PermissionsProfileId { get => _permissionsProfileId; set { _permissionsProfileId = value; RaisePropertyChanged(nameof(PermissionsProfileId)); } }
        public string PermissionsProfileName { get => _permissionsProfileName; set { _permissionsProfileName = value; RaisePropertyChanged(nameof(PermissionsProfileName)); } }
        public int SessionLenght { get => _sessionLenght; set { _sessionLenght = value; RaisePropertyChanged(nameof(SessionLenght)); } }

        protected void RaisePropertyChanged(string propertyName)
        {
            // The null-conditional call makes raising with no subscribers a no-op; handlers run
            // synchronously on the thread that called the setter.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    [XmlType(Namespace = Ns.Value)]
    public partial class EmployeeLightView : INotifyPropertyChanged
    {
        /// <summary>
        /// The event is declared here, but the auto-properties below never raise it. Only code in
        /// this class can invoke the event, which is why RaisePropertyChanged is exposed to derived
        /// types.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public int Id { get; set; }
        public string UserName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string InstitutionName { get; set; }
        public string Street { get; set; }
        public string BuildingNumber { get; set; }
        public string PremisesNumber { get; set; }
        public string PostCode { get; set; }
        public string City { get; set; }
        public string Comment { get; set; }
        public bool IsActive { get; set; }
        [XmlElement(IsNullable = true)]
        public bool? IsSuperVisor { get; set; }
        [XmlElement(IsNullable = true)]
        public bool? IsAdmin { get; set; }
        [XmlElement(IsNullable = true)]
        public bool? IsUser { get; set; }
        [XmlElement(IsNullable = true)]
        public int? CreatorId { get; set; }
        public string CreatorFirstName { get; set; }
        public string CreatorLastName { get; set; }
        [XmlElement(IsNullable = true)]
        public DateTime? InsertDate { get; set; }
        [XmlElement(IsNullable = true)]
        public DateTime? LastLoginDate { get; set; }
        [XmlElement(IsNullable = true)]
        public DateTime? LastActivityDate { get; set; }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    [XmlType(Namespace = Ns.Value)]
    public partial class EmployeeView : EmployeeLightView
    {
        private PermissionsProfileInfo[] _permissionProfileInfos;

        /// <summary>
        /// Raises PropertyChanged only when the whole array is replaced; a change to an element is
        /// reported by that PermissionsProfileInfo's own event.
        /// </summary>
        public PermissionsProfileInfo[] PermissionProfileInfos { get => _permissionProfileInfos; set { _permissionProfileInfos = value; RaisePropertyChanged(nameof(PermissionProfileInfos)); } }
    }

    [MessageContract(WrapperName = "GetEmployeeViewWithPagination", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class GetEmployeeViewWithPaginationRequest
    {
        /// <summary>
        /// MessageHeader puts the credentials into the SOAP header rather than the body, so every
        /// operation with this member carries the session the same way.
        /// </summary>
        [MessageHeader(Namespace = Ns.Value)]
        public SoapSessionCredentials SoapSessionCredentials;
        /// <summary>
        /// Order fixes the sequence of body elements inside the wrapper; changing it changes what
        /// is written on the wire.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Value, Order = 0)]
        public int pageNumber;
        [MessageBodyMember(Namespace = Ns.Value, Order = 1)]
        public int pageSize;
    }

    [MessageContract(WrapperName = "GetEmployeeViewWithPaginationResponse", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class GetEmployeeViewWithPaginationResponse
    {
        /// <summary>
        /// The response body holds this single element, which the public overload returns directly.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Value, Order = 0)]
        public EmployeeLightViewResult GetEmployeeViewWithPaginationResult;
    }

    [MessageContract(WrapperName = "GetCreatorEmployeeView", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class GetCreatorEmployeeViewRequest
    {
        /// <summary>
        /// A header-only request: the body is the empty wrapper element.
        /// </summary>
        [MessageHeader(Namespace = Ns.Value)]
        public SoapSessionCredentials SoapSessionCredentials;
    }

    [MessageContract(WrapperName = "GetCreatorEmployeeViewResponse", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class GetCreatorEmployeeViewResponse
    {
        [MessageBodyMember(Namespace = Ns.Value, Order = 0)]
        public EmployeeLightViewResult GetCreatorEmployeeViewResult;
    }

    [MessageContract(WrapperName = "GetEmployeeView", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class GetEmployeeViewRequest
    {
        [MessageHeader(Namespace = Ns.Value)]
        public SoapSessionCredentials SoapSessionCredentials;
        [MessageBodyMember(Namespace = Ns.Value, Order = 0)]
        public int userId;
    }

    [MessageContract(WrapperName = "GetEmployeeViewResponse", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class GetEmployeeViewResponse
    {
        /// <summary>
        /// Declared as the base type; the XmlInclude list on WebServiceResult decides which derived
        /// types can be read in its place.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Value, Order = 0)]
        public WebServiceResult GetEmployeeViewResult;
    }

    [MessageContract(WrapperName = "AddEmployee", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class AddEmployeeRequest
    {
        [MessageHeader(Namespace = Ns.Value)]
        public SoapSessionCredentials SoapSessionCredentials;
        [MessageBodyMember(Namespace = Ns.Value, Order = 0)]
        public AddEmployee employee;
        [MessageBodyMember(Namespace = Ns.Value, Order = 1)]
        public PermissionsProfileUpdate[] permissionsProfiles;
        /// <summary>
        /// Third body element; a plain bool, so false is sent explicitly.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Value, Order = 2)]
        public bool generatePassword;
    }

    [MessageContract(WrapperName = "AddEmployeeResponse", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class AddEmployeeResponse
    {
        [MessageBodyMember(Namespace = Ns.Value, Order = 0)]
        public WebServiceResult AddEmployeeResult;
    }

    [MessageContract(WrapperName = "EditEmployee", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class EditEmployeeRequest
    {
        [MessageHeader(Namespace = Ns.Value)]
        public SoapSessionCredentials SoapSessionCredentials;
        [MessageBodyMember(Namespace = Ns.Value, Order = 0)]
        public UpdateEmployee employee;
        /// <summary>
        /// Second body element, after employee, matching the order in AddEmployeeRequest minus
        /// generatePassword.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Value, Order = 1)]
        public PermissionsProfileUpdate[] permissionsProfiles;
    }

    [MessageContract(WrapperName = "EditEmployeeResponse", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class EditEmployeeResponse
    {
        [MessageBodyMember(Namespace = Ns.Value, Order = 0)]
        public WebServiceResult EditEmployeeResult;
    }

    [MessageContract(WrapperName = "UserActiveChange", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class UserActiveChangeRequest
    {
        [MessageHeader(Namespace = Ns.Value)]
        public SoapSessionCredentials SoapSessionCredentials;
        [MessageBodyMember(Namespace = Ns.Value, Order = 0)]
        public int userId;
        /// <summary>
        /// Follows userId as the second body element.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Value, Order = 1)]
        public bool isActive;
    }

    [MessageContract(WrapperName = "UserActiveChangeResponse", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class UserActiveChangeResponse
    {
        [MessageBodyMember(Namespace = Ns.Value, Order = 0)]
        public WebServiceResult UserActiveChangeResult;
    }

    [MessageContract(WrapperName = "UserPasswordChange", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class UserPasswordChangeRequest
    {
        [MessageHeader(Namespace = Ns.Value)]
        public SoapSessionCredentials SoapSessionCredentials;
        /// <summary>
        /// newPassword comes before oldPassword in the body, matching the public overload's
        /// parameter order.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Value, Order = 0)]
        public string newPassword;
        [MessageBodyMember(Namespace = Ns.Value, Order = 1)]
        public string oldPassword;
    }

    [MessageContract(WrapperName = "UserPasswordChangeResponse", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class UserPasswordChangeResponse
    {
        [MessageBodyMember(Namespace = Ns.Value, Order = 0)]
        public WebServiceResult UserPasswordChangeResult;
    }

    [MessageContract(WrapperName = "KillUserSession", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class KillUserSessionRequest
    {
        [MessageHeader(Namespace = Ns.Value)]
        public SoapSessionCredentials SoapSessionCredentials;
        /// <summary>
        /// A single body element besides the header, as in GetEmployeeViewRequest.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Value, Order = 0)]
        public int userId;
    }

    [MessageContract(WrapperName = "KillUserSessionResponse", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class KillUserSessionResponse
    {
        [MessageBodyMember(Namespace = Ns.Value, Order = 0)]
        public WebServiceResult KillUserSessionResult;
    }

    [MessageContract(WrapperName = "UserPasswordReset", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class UserPasswordResetRequest
    {
        [MessageHeader(Namespace = Ns.Value)]
        public SoapSessionCredentials SoapSessionCredentials;
        /// <summary>
        /// The same shape as KillUserSessionRequest; only the wrapper names differ.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Value, Order = 0)]
        public int userId;
    }

    [MessageContract(WrapperName = "UserPasswordResetResponse", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class UserPasswordResetResponse
    {
        [MessageBodyMember(Namespace = Ns.Value, Order = 0)]
        public WebServiceResult UserPasswordResetResult;
    }

    [MessageContract(WrapperName = "GetApplicationCredentialsConfigurations", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class GetApplicationCredentialsConfigurationsRequest
    {
        /// <summary>
        /// Like the other header-only requests, this sends just the credentials.
        /// </summary>
        [MessageHeader(Namespace = Ns.Value)]
        public SoapSessionCredentials SoapSessionCredentials;
    }

    [MessageContract(WrapperName = "GetApplicationCredentialsConfigurationsResponse", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class GetApplicationCredentialsConfigurationsResponse
    {
        /// <summary>
        /// Typed as the derived result, so the configuration array is available without a cast.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Value, Order = 0)]
        public ApplicationCredentialsConfigurationsResult GetApplicationCredentialsConfigurationsResult;
    }

    [MessageContract(WrapperName = "GetUsersPermissionsNames", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class GetUsersPermissionsNamesRequest
    {
        [MessageHeader(Namespace = Ns.Value)]
        public SoapSessionCredentials SoapSessionCredentials;
    }

    [MessageContract(WrapperName = "GetUsersPermissionsNamesResponse", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class GetUsersPermissionsNamesResponse
    {
        /// <summary>
        /// Typed as UsersPermissionsResult, one of the three types named by XmlInclude on
        /// WebServiceResult.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Value, Order = 0)]
        public UsersPermissionsResult GetUsersPermissionsNamesResult;
    }

    [MessageContract(WrapperName = "GetFreeLicenseKeys", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class GetFreeLicenseKeysRequest
    {
        [MessageHeader(Namespace = Ns.Value)]
        public SoapSessionCredentials SoapSessionCredentials;
    }

    [MessageContract(WrapperName = "GetFreeLicenseKeysResponse", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class GetFreeLicenseKeysResponse
    {
        /// <summary>
        /// Typed as the base WebServiceResult, so only the common members are visible unless the
        /// serializer produces a derived type.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Value, Order = 0)]
        public WebServiceResult GetFreeLicenseKeysResult;
    }
}
