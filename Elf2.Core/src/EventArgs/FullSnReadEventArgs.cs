/*
 * Holds the full identity record read from the device, made up of the Sn, Fn and Pid values, the
 * client number and a Prefix value, with the response's error code and exception.
 */
using System;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Data;

namespace Elf2.Core.EventArgs
{
    public class FullSnReadEventArgs : ResponseEventArgs
    {
        public uint Sn { get; }

        public uint Fn { get; }

        public uint Pid { get; }

        public uint ClientNumber { get; }

        /// <summary>
        /// Exposed under the plural name Prefixes, although it holds a single Prefix value.
        /// </summary>
        public Prefix Prefixes { get; }

        internal FullSnReadEventArgs(uint sn, uint fn, uint pid, uint clientNumber, Prefix prefix, ErrorCodes errorCode, Exception exception) : base(errorCode, exception)
        {
            Sn = sn;
            Fn = fn;
            Pid = pid;
            ClientNumber = clientNumber;
            Prefixes = prefix;
        }
    }
}
