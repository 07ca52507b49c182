/*
 * Obsolete byte options: 0 turns the LCD test off, while 255 and 254 select a test.
 */
using System;

namespace AT.Protocols.Pt012018.Enums
{
    [Obsolete]
    public enum LcdTestOptions : byte
    {
        LcdTestOff = 0,
        LcdTest = 255,
        LatestSequence = 254
    }
}
