/*
 * Obsolete byte option with a single value, 0, for reading volume.
 */
using System;

namespace AT.Protocols.Pt012018.Enums
{
    [Obsolete]
    public enum RegisterReadOptions : byte
    {
        ReadVolume001 = 0
    }
}
