/*
 * An event hub through which code hands logs to whatever sink subscribes. It carries log entries,
 * log definition registrations and a parameterless external trigger.
 */
using System;

namespace At.Application.Model.Logs
{
    public class LogerSender:IDisposable
    {
        public event LogEventHandler LogSend;

        public event RegistrationLogEventHandler RegistrationLog;

        public event ExternalLogEventHandler ExternalLogSend;

        public void Dispose()
        {
            // Dispose detaches all three events, after which every On... method does nothing.
            LogSend = null;
            RegistrationLog = null;
            ExternalLogSend = null;
        }

        public void OnLogSend(Log log)
        {
            LogSend?.Invoke(log);
        }

        public void OnRegistrationLog(IDefinitionLog definitionLog)
        {
            RegistrationLog?.Invoke(definitionLog);
        }

        public void OnExternalLogSend()
        {
            ExternalLogSend?.Invoke();
        }
    }
}
