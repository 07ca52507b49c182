/*
 * Combinable flags; for example, Read | Write gives 0x06.
 */
using System;

namespace AT.Protocols.Register
{
    [Flags]
    public enum PermissionTypes : byte
    {
        Read = 0x02,
        Write = 0x04,
        Clear = 0x08
    }
}
