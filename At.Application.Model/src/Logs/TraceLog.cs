/*
 * A timestamped trace line tagged with a process name, stored under the "Trace" key and split into
 * files by day.
 */
using System;

namespace At.Application.Model.Logs
{
    public class TraceLog : Log, IDefinitionFileLog
    {
        public override string Content { get; }

        public override string LogKey => "Trace";

        public string LogDirectoryPath => string.Empty;
        public LogFragmentationType LogFragmentationType { get; set; } =
            LogFragmentationType.ByDay;

        public TraceLog(string processName,string traceInfo)
        {
            // For example, processName "Sync" and traceInfo "done" give "14:05:09
            // [Sync]<tab>done".
            Content = string.Format("{0:HH:mm:ss} [{1}]\t{2}", DateTime.Now, processName, traceInfo);            
        }

        public TraceLog()
        {
        }
    }
}
