/*
 * Obsolete byte result of an EEPROM test: passed, failed, or no EEPROM present.
 */
using System;

namespace AT.Protocols.Pt012018.Enums
{
    [Obsolete]
    public enum EepromTestResults : byte
    {
        TestOk = 0,
        TestError = 1,
        NoEeprom = 2
    }
}
