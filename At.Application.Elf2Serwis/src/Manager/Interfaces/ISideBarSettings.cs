/*
 * Adds to ISettings two unsigned timing values and the serial Parity from System.IO.Ports.
 */
using System.IO.Ports;

namespace At.Application.Elf2Serwis.Manager.Interfaces
{
    public interface ISideBarSettings : ISettings
    {
        uint ResponseTimeout { get; set; }

        uint SendingInterval { get; set; }

        Parity Parity { get; set; }
    }
}
