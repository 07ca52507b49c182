/*
 * Builds a multi-line text report of an exception for logging. The report covers the type, target
 * method, message, source, stack trace, Data entries and HRESULT, followed by any inner
 * exceptions.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace At.Application.Model.Helpers
{
    public static class ExceptionDetails
    {
        public static string GetExceptionDetails(this Exception exception)
        {
            // A null exception produces an empty string rather than an exception.
            if (exception == null)
                return string.Empty;

            var sb = new StringBuilder();
            sb.Append(exception.GetType()).Append(" w ").Append(exception.TargetSite).Append(": ").Append(exception.Message).AppendLine();
            sb.AppendLine(exception.Source);
            sb.AppendLine(exception.StackTrace);
            var keyEnumerator = exception.Data.Keys.GetEnumerator();
            var valEnumerator = exception.Data.Values.GetEnumerator();
            // Keys and values are read by two parallel enumerators over the same dictionary, and
            // the loop stops when either enumerator runs out.
            while (keyEnumerator.MoveNext() && valEnumerator.MoveNext())
            {
                sb.Append(keyEnumerator.Current).Append(": ").Append(valEnumerator.Current).AppendLine();
            }
            // Marshal.GetHRForException converts the exception to its COM HRESULT, which is
            // written as a signed decimal integer.
            var hresult = Marshal.GetHRForException(exception);
            sb.Append("HRESULT: ").Append(hresult).AppendLine();
            var aggregate = exception as AggregateException;
            if (aggregate != null)
            {
                sb.AppendLine("Wyjątki wewnętrzne:");
                // Each inner exception of an AggregateException is expanded recursively with this
                // same method, between a header line and a footer line.
                foreach (var ex in aggregate.InnerExceptions)
                {
                    sb.Append(GetExceptionDetails(ex));
                }
                sb.AppendLine("Koniec wyjątków wewnętrznych:");
            }
            if (exception.InnerException != null)
            {
                sb.AppendLine("Wyjątek wewnętrzny:");
                // A single InnerException is appended through its ToString output, not by
                // recursion, so its Data entries and HRESULT are not listed.
                sb.Append(exception.InnerException).AppendLine();
            }
            return sb.ToString();
        }


    }
}
