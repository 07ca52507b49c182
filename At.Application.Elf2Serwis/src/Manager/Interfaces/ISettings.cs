/*
 * Base settings with a settable transmission type and string lookup by property name.
 */
using Elf2Serwis.Models;

namespace At.Application.Elf2Serwis.Manager.Interfaces
{
    public interface ISettings
    {
        TransmissionTypes TransmissionType { get; set; }

        string this[string propertyName] { get; }
    }
}
