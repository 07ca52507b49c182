/*
 * Builds ServiceInvoker objects for the log service: reading settings, sending one log archive and
 * sending one part of a multi-file package. Each lambda creates the client and reads the
 * application guid only when invoked, and every call passes that guid first.
 */
using At.Application.Core.Services;
using System;
using At.Application.Core.LogService;
using At.Application.Model;

namespace At.Application.Core.Manager
{
    class LogServiceManager
    {
        /// <summary>
        /// Pobranie ustawień logow z aplikacji.
        /// </summary>
        public static ServiceInvoker<LogsSettingsResult> GetSettings(int? userId)
        {
            // ExternalLogsManager passes a null userId on each of its calls.
            return new ServiceInvoker<LogsSettingsResult>(() => WebServiceConnector.GetLogServiceClient().GetSettings(Main.Current.ApplicationGuid, userId));
        }

        /// <summary>
        /// Wysłanie logow z aplikacji.
        /// </summary>
        public static ServiceInvoker<BoolServiceResult> AddExternalLogs(int? userId, byte[] content)
        {
            return new ServiceInvoker<BoolServiceResult>(() => WebServiceConnector.GetLogServiceClient().AddExternalLogs(Main.Current.ApplicationGuid, userId, content));
        }

        /// <summary>
        /// Wysłanie logow z aplikacji.
        /// </summary>
        public static ServiceInvoker<BoolServiceResult> AddExternalLogsPackage(int? userId, Guid packageIdentifier, int numberOfFiles, string logFileName, byte[] content)
        {
            // packageIdentifier and numberOfFiles stay the same for all parts of one package; only
            // the file name and content change.
            return new ServiceInvoker<BoolServiceResult>(() => WebServiceConnector.GetLogServiceClient().AddExternalLogsPackage(Main.Current.ApplicationGuid, userId, packageIdentifier, numberOfFiles, logFileName, content));
        }
    }
}
