/*
 * Adapts an ExeptionLog into an IDefinitionExternalLog by copying its directory path and log key;
 * its directory is never deleted after sending.
 */
using At.Application.Model;
using At.Application.Model.Logs;
using System;

namespace At.Application.Core.Models
{
    public class ExeptionExternalLog : IDefinitionExternalLog
    {
        public string DirectoryPath { get; set; }
        public bool DeleteDirectoryAfterSend
        {
            get => false;
            // Reading always gives false; setting throws NotSupportedException.
            set => throw new NotSupportedException();
        }
        public string LogKey { get; }

        public ExeptionExternalLog(ExeptionLog exeptionLog)
        {
            // A null log, a null directory path or a null key all throw ArgumentNullException
            // naming the log parameter.
            var dirPath = exeptionLog?.LogDirectoryPath ?? throw new ArgumentNullException(nameof(exeptionLog));
            var logKey = exeptionLog.LogKey ?? throw new ArgumentNullException(nameof(exeptionLog));

            DirectoryPath = dirPath;
            LogKey = logKey;
        }
    }
}
