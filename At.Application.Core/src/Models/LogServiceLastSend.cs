/*
 * Per-log-key send record: the stored date and the count of consecutive failed attempts.
 */
using System;

namespace At.Application.Core.Models
{
    public class LogServiceLastSend
    {
        public DateTime? Date { get; set; }
        public int SendAttempts { get; set; } = 0;
    }
}
