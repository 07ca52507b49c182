/*
 * Log sending switch with optional suspension days, serialized as an explicit nil element when
 * absent.
 */
using System.Xml.Serialization;

namespace At.Application.Core.Models
{
    public class LogServiceServerSettings
    {
        [XmlElement(IsNullable = true)]
        public int? SuspendDays { get; set; }
        public bool SendLogs { get; set; } = false;
    }
}
