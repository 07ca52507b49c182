/*
 * Extension helpers that wrap a value in the matching Log subtype and send it through
 * LogerSender.OnLogSend.
 */
using System;

namespace At.Application.Model.Logs
{
    public static class LogerSenderUtility
    {
        public static void OnExeptionLogSend(this LogerSender logerSender,object sender,Exception exception)
        {
            // A null exception causes ExeptionLog to throw ArgumentNullException before anything
            // is sent.
            logerSender.OnLogSend(new ExeptionLog(sender, exception));
        }

        public static void OnTransmissionLogSend(this LogerSender logerSender, byte[] bytes)
        {
            logerSender.OnLogSend(new TransmissionLog(bytes));
        }

        public static void OnTraceLogSend(this LogerSender logerSender, string processName, string traceInfo)
        {
            logerSender.OnLogSend(new TraceLog(processName, traceInfo));
        }
    }
}
