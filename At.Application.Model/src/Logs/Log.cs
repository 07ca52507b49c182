/*
 * The base type for log entries. Each entry records its creation time, or a time that is passed
 * in.
 */
using System;

namespace At.Application.Model.Logs
{
    public abstract class Log : IDefinitionLog
    {
        public abstract string LogKey { get; }

        public abstract string Content { get; }

        public DateTime DateTime { get; }

        protected Log()
        {
            // The time is local time, taken when the entry is constructed.
            DateTime = DateTime.Now;
        }

        protected Log(DateTime dateTime)
        {
            DateTime = dateTime;
        }
    }
}
