/*
 * Obsolete byte selector for one of four configuration blocks, numbered 1 to 4.
 */
using System;

namespace AT.Protocols.Pt012018.Enums
{
    [Obsolete]
    public enum BlockBConfigurationReadOptions : byte
    {
        Block1 = 1,
        Block2 = 2,
        Block3 = 3,
        Block4 = 4
    }
}
