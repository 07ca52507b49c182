/*
 * Forwards trace, exception and Log entries from one shared instance to the LogerSender last
 * passed to SetLoger. Each forwarding call does nothing while no sender is set, and that includes
 * the time after Dispose clears it.
 */
using System;
using At.Application.Model.Logs;

namespace At.Application.Elf2Serwis.Manager
{
    /// <summary>
    /// Passes the plug-in's logs to the host's LogerSender; before SetLoger is called logs are dropped.
    /// </summary>
    public class LogManager : IDisposable
    {
        private static LogManager _current;
        private LogerSender _logerSender;

        /// <summary>
        /// Created on first access and then reused, so every caller reaches the same sender.
        /// </summary>
        public static LogManager Current => _current ?? (_current = new LogManager());

        public void SetLoger(LogerSender logerSender)
        {
            _logerSender = logerSender;
        }

        public void OnTraceLogSend(string processName, string traceInfo)
        {
            _logerSender?.OnTraceLogSend(processName, traceInfo);
        }

        public void OnExeptionLogSend(object sender, Exception exception)
        {
            _logerSender?.OnExeptionLogSend(sender, exception);
        }

        public void OnLogSend(Log log)
        {
            _logerSender?.OnLogSend(log);
        }

        public void Dispose()
        {
            _logerSender = null;
        }
    }
}
