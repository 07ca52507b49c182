// The authorization service's message and data types, as a WCF client proxy (svcutil) declares them.
using System;
using System.ServiceModel;
using System.Xml;
using System.Xml.Serialization;

namespace At.Application.Core.AuthenticationService
{
    /// <summary>
    /// One XML namespace shared by every type and message part below; it must equal the namespace
    /// the service uses, or the elements will not match.
    /// </summary>
    internal static class Ns
    {
        public const string Value = "http://service.example/Webservices";
    }

    [XmlType(Namespace = Ns.Value)]
    public partial class SecuredWebServiceHeader
    {
        /// <summary>
        /// Sent as the SOAP header of LoginByUserNameRequest, so these credentials travel outside
        /// the message body.
        /// </summary>
        public string UserName { get; set; }
        public string Password { get; set; }
        public byte[] Crc { get; set; }
        public Guid AppIdentifier { get; set; }
    }

    [XmlType(Namespace = Ns.Value)]
    public partial class SoapSessionCredentials
    {
        /// <summary>
        /// Header for the calls that work on an existing session: LoginBySessionId, IsSessionActive
        /// and Logout.
        /// </summary>
        public Guid SessionId { get; set; }
        public byte[] Crc { get; set; }
    }

    [XmlType(Namespace = Ns.Value)]
    public partial class ErrorMessage
    {
        public string Member { get; set; }
        public string Message { get; set; }
    }

    [XmlType(Namespace = Ns.Value)]
    [XmlInclude(typeof(BoolServiceResult))]
    [XmlInclude(typeof(SessionStatusServiceResult))]
    [XmlInclude(typeof(LicenseCheckServiceResult))]
    public partial class WebServiceResult
    {
        /// <summary>
        /// Base of three results; the XmlInclude attributes above let the serializer read or write
        /// those derived types where a WebServiceResult is declared.
        /// </summary>
        public bool HasErrors { get; set; }
        public ErrorMessage[] Errors { get; set; }
        public bool UserNotLogged { get; set; }
        public int Identity { get; set; }
    }

    [XmlType(Namespace = Ns.Value)]
    public partial class BoolServiceResult : WebServiceResult
    {
        /// <summary>
        /// IsNullable makes a null Result be written as an element marked nil rather than left out.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public bool? Result { get; set; }
    }

    [XmlType(Namespace = Ns.Value)]
    public partial class SessionStatusServiceResult : WebServiceResult
    {
        public bool IsActive { get; set; }
    }

    [XmlType(Namespace = Ns.Value)]
    public partial class License
    {
        public Guid KeyLicense { get; set; }
    }

    [XmlType(Namespace = Ns.Value)]
    public partial class LicenseCheckServiceResult : WebServiceResult
    {
        /// <summary>
        /// License is a nested element and stays null when the reply carries none.
        /// </summary>
        public License License { get; set; }
    }

    [XmlType(Namespace = Ns.Value)]
    public partial class LoginServiceResult
    {
        /// <summary>
        /// Carries its own HasErrors and Errors because it does not derive from WebServiceResult,
        /// so code that handles WebServiceResult does not cover login replies.
        /// </summary>
        public bool HasErrors { get; set; }
        public ErrorMessage[] Errors { get; set; }
        /// <summary>
        /// Nullable Guid, written as a nil element when empty, like BoolServiceResult.Result.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public Guid? Identity { get; set; }
        public UserData UserData { get; set; }
        public SystemCredentials SystemCredentials { get; set; }
    }

    [XmlType(Namespace = Ns.Value)]
    public partial class UserData
    {
        public int UserId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }

    [XmlType(Namespace = Ns.Value)]
    public partial class SystemRole
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    [XmlType(Namespace = Ns.Value)]
    public partial class SystemCredentials
    {
        /// <summary>
        /// Role and application credentials arrive nested inside
        /// LoginServiceResult.SystemCredentials.
        /// </summary>
        public SystemRole Role { get; set; }
        public ApplicationCredentials CurrentApplicationCredentials { get; set; }
    }

    [XmlType(Namespace = Ns.Value)]
    public partial class ApplicationCredentials
    {
        /// <summary>
        /// XmlSerializer takes the element name from the property name, so renaming this property,
        /// spelling included, changes the element it maps to.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public int? SessionLenghtHours { get; set; }

        /// <summary>The application's own permission profile document, handed on as it is.</summary>
        public XmlElement PermissionProfile { get; set; }
    }

    [XmlType(Namespace = Ns.Value)]
    public partial class RegisterModel
    {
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

    [MessageContract(WrapperName = "LoginByUserName", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class LoginByUserNameRequest
    {
        /// <summary>
        /// Marked as a message header, so this object goes into the SOAP header, while the
        /// MessageBodyMember fields go inside the LoginByUserName wrapper element.
        /// </summary>
        [MessageHeader(Namespace = Ns.Value)]
        public SecuredWebServiceHeader SecuredWebServiceHeader;

        /// <summary>
        /// Order fixes the sequence inside the wrapper: clearSessions first, then cultureInfo.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Value, Order = 0)]
        public bool clearSessions;

        [MessageBodyMember(Namespace = Ns.Value, Order = 1)]
        public string cultureInfo;
    }

    [MessageContract(WrapperName = "LoginByUserNameResponse", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class LoginByUserNameResponse
    {
        [MessageBodyMember(Namespace = Ns.Value, Order = 0)]
        public LoginServiceResult LoginByUserNameResult;
    }

    [MessageContract(WrapperName = "LoginBySessionId", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class LoginBySessionIdRequest
    {
        /// <summary>
        /// The session id and its Crc travel in the SOAP header here as well, with the application
        /// identifier in the body.
        /// </summary>
        [MessageHeader(Namespace = Ns.Value)]
        public SoapSessionCredentials SoapSessionCredentials;

        /// <summary>
        /// The field name becomes the element name inside the wrapper, so its lower-case spelling
        /// has to stay as it is.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Value, Order = 0)]
        public Guid appidentifier;
    }

    [MessageContract(WrapperName = "LoginBySessionIdResponse", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class LoginBySessionIdResponse
    {
        [MessageBodyMember(Namespace = Ns.Value, Order = 0)]
        public LoginServiceResult LoginBySessionIdResult;
    }

    [MessageContract(WrapperName = "IsSessionActive", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class IsSessionActiveRequest
    {
        /// <summary>
        /// This request has only the session header and an empty body wrapper.
        /// </summary>
        [MessageHeader(Namespace = Ns.Value)]
        public SoapSessionCredentials SoapSessionCredentials;
    }

    [MessageContract(WrapperName = "IsSessionActiveResponse", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class IsSessionActiveResponse
    {
        /// <summary>
        /// The reply to IsSessionActive is wrapped in IsSessionActiveResponse with this single
        /// result element.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Value, Order = 0)]
        public SessionStatusServiceResult IsSessionActiveResult;
    }

    [MessageContract(WrapperName = "Logout", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class LogoutRequest
    {
        [MessageHeader(Namespace = Ns.Value)]
        public SoapSessionCredentials SoapSessionCredentials;
    }

    [MessageContract(WrapperName = "LogoutResponse", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class LogoutResponse
    {
        /// <summary>
        /// Logout answers with a BoolServiceResult whose nullable Result may be nil.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Value, Order = 0)]
        public BoolServiceResult LogoutResult;
    }
}
