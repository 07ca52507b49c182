/*
 * Event arguments that pass a single ReadTimeFormat value to handlers.
 */
using At.Application.Elf2Serwis.Enums;
using System;

namespace At.Application.Elf2Serwis.Manager
{
    public class ReadTimeFormatEventArgs : EventArgs
    {
        public ReadTimeFormat ReadTimeFormat { get; set; }
    }
}
