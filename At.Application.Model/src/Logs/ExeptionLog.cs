/*
 * A log entry that holds the formatted details of one exception, stored under the "Exception" key
 * and split into files by day.
 */
using System;
using At.Application.Model.Helpers;

namespace At.Application.Model.Logs
{
    public class ExeptionLog : Log, IDefinitionFileLog
    {
        public override string Content { get; }

        public override string LogKey => "Exeption";

        public string LogDirectoryPath => string.Empty;
        public LogFragmentationType LogFragmentationType { get; set; } =
            LogFragmentationType.ByDay;

        public ExeptionLog(object sender, Exception exception)
        {
            if (exception == null)
                throw new ArgumentNullException("exception");

            // The timestamp in the header is read from DateTime.Now separately from the base
            // DateTime, so the two values can differ slightly.
            Content = $"======== Exception {DateTime.Now} =========={Environment.NewLine}{exception.GetExceptionDetails()} {Environment.NewLine}";
        }

        /// <summary>
        /// This constructor leaves Content as null.
        /// </summary>
        public ExeptionLog()
        {
        }
    }
}
