using System.CodeDom.Compiler;
using System.ServiceModel;

namespace At.Application.Core.LogService
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(Namespace = "http://service.example/Webservices", ConfigurationName = "LogService.AT_LogServiceSoap")]
    public interface AT_LogServiceSoap
    {
        [OperationContract(Action = "http://service.example/Webservices/GetSettings", ReplyAction = "*")]
        GetSettingsResponse GetSettings(GetSettingsRequest request);

        [OperationContract(Action = "http://service.example/Webservices/AddExternalLogs", ReplyAction = "*")]
        AddExternalLogsResponse AddExternalLogs(AddExternalLogsRequest request);

        [OperationContract(Action = "http://service.example/Webservices/AddExternalLogsPackage", ReplyAction = "*")]
        AddExternalLogsPackageResponse AddExternalLogsPackage(AddExternalLogsPackageRequest request);
    }
}
