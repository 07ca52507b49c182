// The log service's message and data types and its WCF client proxy, as svcutil declares them.
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace At.Application.Core.LogService
{
    /// <summary>
    /// Same namespace string as the authentication service's, declared again for this namespace;
    /// every contract below uses it.
    /// </summary>
    internal static class Ns
    {
        public const string Value = "http://service.example/Webservices";
    }

    [DataContract(Namespace = Ns.Value)]
    public partial class ErrorMessage
    {
        /// <summary>
        /// With DataContractSerializer only members marked DataMember are written or read.
        /// </summary>
        [DataMember]
        public string Member { get; set; }

        [DataMember]
        public string Message { get; set; }
    }

    [DataContract(Namespace = Ns.Value)]
    [KnownType(typeof(BoolServiceResult))]
    [KnownType(typeof(LogsSettingsResult))]
    public partial class WebServiceResult
    {
        /// <summary>
        /// Base for BoolServiceResult and LogsSettingsResult; the KnownType attributes above let
        /// the deserializer accept those derived types where this base is declared.
        /// </summary>
        [DataMember]
        public bool HasErrors { get; set; }

        [DataMember]
        public ErrorMessage[] Errors { get; set; }
    }

    [DataContract(Namespace = Ns.Value)]
    public partial class BoolServiceResult : WebServiceResult
    {
        /// <summary>
        /// Nullable, so a reply can carry no value at all beside HasErrors and Errors.
        /// </summary>
        [DataMember]
        public bool? Result { get; set; }
    }

    [DataContract(Namespace = Ns.Value)]
    public partial class LogsSettingsResult : WebServiceResult
    {
        /// <summary>The settings as XML (LogServiceServerSettings).</summary>
        [DataMember]
        public string SettingsContent { get; set; }
    }

    [MessageContract(WrapperName = "GetSettings", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class GetSettingsRequest
    {
        /// <summary>
        /// Order 0 and 1 fix the element sequence inside the GetSettings wrapper: application
        /// identifier, then user id.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Value, Order = 0)]
        public Guid appIdentifier;

        /// <summary>
        /// The int? type allows the call to be made with no user id.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Value, Order = 1)]
        public int? userId;
    }

    [MessageContract(WrapperName = "GetSettingsResponse", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class GetSettingsResponse
    {
        [MessageBodyMember(Namespace = Ns.Value, Order = 0)]
        public LogsSettingsResult GetSettingsResult;
    }

    [MessageContract(WrapperName = "AddExternalLogs", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class AddExternalLogsRequest
    {
        [MessageBodyMember(Namespace = Ns.Value, Order = 0)]
        public Guid appIdentifier;

        [MessageBodyMember(Namespace = Ns.Value, Order = 1)]
        public int? userId;

        /// <summary>
        /// Raw bytes of the log content, carried as base64 text in the XML body.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Value, Order = 2)]
        public byte[] content;
    }

    [MessageContract(WrapperName = "AddExternalLogsResponse", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class AddExternalLogsResponse
    {
        [MessageBodyMember(Namespace = Ns.Value, Order = 0)]
        public BoolServiceResult AddExternalLogsResult;
    }

    [MessageContract(WrapperName = "AddExternalLogsPackage", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class AddExternalLogsPackageRequest
    {
        [MessageBodyMember(Namespace = Ns.Value, Order = 0)]
        public Guid appIdentifier;

        [MessageBodyMember(Namespace = Ns.Value, Order = 1)]
        public int? userId;

        /// <summary>
        /// Package calls add packageIdentifier, numberOfFiles and logFileName before content, in
        /// that order.
        /// </summary>
        [MessageBodyMember(Namespace = Ns.Value, Order = 2)]
        public Guid packageIdentifier;

        [MessageBodyMember(Namespace = Ns.Value, Order = 3)]
        public int numberOfFiles;

        [MessageBodyMember(Namespace = Ns.Value, Order = 4)]
        public string logFileName;

        [MessageBodyMember(Namespace = Ns.Value, Order = 5)]
        public byte[] content;
    }

    [MessageContract(WrapperName = "AddExternalLogsPackageResponse", WrapperNamespace = Ns.Value, IsWrapped = true)]
    public partial class AddExternalLogsPackageResponse
    {
        [MessageBodyMember(Namespace = Ns.Value, Order = 0)]
        public BoolServiceResult AddExternalLogsPackageResult;
    }

    public partial class AT_LogServiceSoapClient : ClientBase<AT_LogServiceSoap>, AT_LogServiceSoap
    {
        /// <summary>
        /// The parameterless constructor takes the endpoint for AT_LogServiceSoap from the
        /// application configuration.
        /// </summary>
        public AT_LogServiceSoapClient()
        {
        }

        /// <summary>
        /// Named endpoint configuration, with the address given here overriding the one in
        /// configuration.
        /// </summary>
        public AT_LogServiceSoapClient(string endpointConfigurationName, EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        /// <summary>
        /// Binding and address given in code, so no configuration entry is needed.
        /// </summary>
        public AT_LogServiceSoapClient(Binding binding, EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Explicit interface implementation: the message-contract call goes straight to the WCF
        /// channel.
        /// </summary>
        GetSettingsResponse AT_LogServiceSoap.GetSettings(GetSettingsRequest request)
        {
            return Channel.GetSettings(request);
        }

        /// <summary>
        /// Wraps the two arguments in a GetSettingsRequest, sends it and returns only the unwrapped
        /// GetSettingsResult.
        /// </summary>
        public LogsSettingsResult GetSettings(Guid appIdentifier, int? userId)
        {
            var request = new GetSettingsRequest { appIdentifier = appIdentifier, userId = userId };
            // The cast reaches the explicit implementation above; on the class type only the
            // public overload is visible, which takes different parameters and would not accept a
            // request object.
            return ((AT_LogServiceSoap)this).GetSettings(request).GetSettingsResult;
        }

        AddExternalLogsResponse AT_LogServiceSoap.AddExternalLogs(AddExternalLogsRequest request)
        {
            return Channel.AddExternalLogs(request);
        }

        /// <summary>
        /// Same pattern as GetSettings: build an AddExternalLogsRequest, send it through the
        /// interface, return AddExternalLogsResult.
        /// </summary>
        public BoolServiceResult AddExternalLogs(Guid appIdentifier, int? userId, byte[] content)
        {
            var request = new AddExternalLogsRequest { appIdentifier = appIdentifier, userId = userId, content = content };
            return ((AT_LogServiceSoap)this).AddExternalLogs(request).AddExternalLogsResult;
        }

        AddExternalLogsPackageResponse AT_LogServiceSoap.AddExternalLogsPackage(AddExternalLogsPackageRequest request)
        {
            return Channel.AddExternalLogsPackage(request);
        }

        /// <summary>
        /// Copies all six arguments into one AddExternalLogsPackageRequest; its Order values, not
        /// this argument order, fix the element sequence on the wire.
        /// </summary>
        public BoolServiceResult AddExternalLogsPackage(Guid appIdentifier, int? userId, Guid packageIdentifier, int numberOfFiles, string logFileName, byte[] content)
        {
            var request = new AddExternalLogsPackageRequest
            {
                appIdentifier = appIdentifier,
                userId = userId,
                packageIdentifier = packageIdentifier,
                numberOfFiles = numberOfFiles,
                logFileName = logFileName,
                content = content
            };
            // Unwraps AddExternalLogsPackageResult from the response; a fault from the channel
            // propagates as an exception.
            return ((AT_LogServiceSoap)this).AddExternalLogsPackage(request).AddExternalLogsPackageResult;
        }
    }
}
