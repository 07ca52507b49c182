using System;
using System.CodeDom.Compiler;
using System.ServiceModel;

namespace At.Application.Core.AuthenticationService
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(Namespace = "http://service.example/Webservices", ConfigurationName = "AuthenticationService.AT_AuthorizationServiceSoap")]
    public interface AT_AuthorizationServiceSoap
    {
        [OperationContract(Action = "http://service.example/Webservices/LoginByUserName", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        LoginByUserNameResponse LoginByUserName(LoginByUserNameRequest request);

        [OperationContract(Action = "http://service.example/Webservices/LoginBySessionId", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        LoginBySessionIdResponse LoginBySessionId(LoginBySessionIdRequest request);

        [OperationContract(Action = "http://service.example/Webservices/IsSessionActive", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        IsSessionActiveResponse IsSessionActive(IsSessionActiveRequest request);

        [OperationContract(Action = "http://service.example/Webservices/Logout", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        LogoutResponse Logout(LogoutRequest request);

        [OperationContract(Action = "http://service.example/Webservices/CheckIsLicenseUsed", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        LicenseCheckServiceResult CheckIsLicenseUsed(Guid licenseKey);

        [OperationContract(Action = "http://service.example/Webservices/Register", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        WebServiceResult Register(RegisterModel registerModel, Guid licenseKey);
    }
}
