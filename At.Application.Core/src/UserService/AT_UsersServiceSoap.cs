using System;
using System.CodeDom.Compiler;
using System.ServiceModel;

namespace At.Application.Core.UserService
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(Namespace = "http://service.example/Webservices", ConfigurationName = "UserService.AT_UsersServiceSoap")]
    public interface AT_UsersServiceSoap
    {
        [OperationContract(Action = "http://service.example/Webservices/GetEmployeeViewWithPagination", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        GetEmployeeViewWithPaginationResponse GetEmployeeViewWithPagination(GetEmployeeViewWithPaginationRequest request);

        [OperationContract(Action = "http://service.example/Webservices/GetCreatorEmployeeView", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        GetCreatorEmployeeViewResponse GetCreatorEmployeeView(GetCreatorEmployeeViewRequest request);

        [OperationContract(Action = "http://service.example/Webservices/GetEmployeeView", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        GetEmployeeViewResponse GetEmployeeView(GetEmployeeViewRequest request);

        [OperationContract(Action = "http://service.example/Webservices/AddEmployee", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        AddEmployeeResponse AddEmployee(AddEmployeeRequest request);

        [OperationContract(Action = "http://service.example/Webservices/EditEmployee", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        EditEmployeeResponse EditEmployee(EditEmployeeRequest request);

        [OperationContract(Action = "http://service.example/Webservices/UserActiveChange", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        UserActiveChangeResponse UserActiveChange(UserActiveChangeRequest request);

        [OperationContract(Action = "http://service.example/Webservices/UserPasswordChange", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        UserPasswordChangeResponse UserPasswordChange(UserPasswordChangeRequest request);

        [OperationContract(Action = "http://service.example/Webservices/KillUserSession", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        KillUserSessionResponse KillUserSession(KillUserSessionRequest request);

        [OperationContract(Action = "http://service.example/Webservices/UserPasswordReset", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        UserPasswordResetResponse UserPasswordReset(UserPasswordResetRequest request);

        [OperationContract(Action = "http://service.example/Webservices/PasswordRemind", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        WebServiceResult PasswordRemind(string email, string userName);

        [OperationContract(Action = "http://service.example/Webservices/GetApplicationCredentialsConfigurations", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        GetApplicationCredentialsConfigurationsResponse GetApplicationCredentialsConfigurations(GetApplicationCredentialsConfigurationsRequest request);

        [OperationContract(Action = "http://service.example/Webservices/GetUsersPermissionsNames", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        GetUsersPermissionsNamesResponse GetUsersPermissionsNames(GetUsersPermissionsNamesRequest request);

        [OperationContract(Action = "http://service.example/Webservices/GetFreeLicenseKeys", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        GetFreeLicenseKeysResponse GetFreeLicenseKeys(GetFreeLicenseKeysRequest request);

        [OperationContract(Action = "http://service.example/Webservices/Register", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        WebServiceResult Register(RegisterModel registerModel, Guid licenseKey);
    }
}
