/*
 * A log entry that records raw transmitted bytes as a timestamped line of space-separated
 * hexadecimal pairs, stored under the "Transmission" key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace At.Application.Model.Logs
{
    internal class TransmissionLog : Log, IDefinitionFileLog
    {
        public override string Content { get; }

        public override string LogKey => "Transmission";

        public string LogDirectoryPath => string.Empty;

        public LogFragmentationType LogFragmentationType { get; set; } =
            LogFragmentationType.ByDay;

        public TransmissionLog(byte[] bytes)
        {
            // For example, the bytes {0x0A, 0xFF} give "14:05:09 0A FF".
            Content = string.Format("{0:HH:mm:ss} {1}", DateTime.Now, string.Join(" ", ToString(bytes, "X2")));
        }

        private static IEnumerable<string> ToString(byte[] bytes,string format)
        {
            // A null array yields no items, so Content becomes just the time followed by a space.
            if (bytes == null)
                yield break;

            foreach (var b in bytes)
               yield return b.ToString(format);
        }
    }
}
