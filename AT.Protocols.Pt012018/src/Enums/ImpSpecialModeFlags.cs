/*
 * Byte bit flags; both modes can be set together, giving the value 3.
 */
using System;

namespace AT.Protocols.Pt012018.Enums
{
    [Flags]
    public enum ImpSpecialModeFlags : byte
    {
        None = 0,
        LegalizationMode = 1,
        CalibrationMode = 2
    }
}
