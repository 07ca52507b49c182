/*
 * Measurement unit codes. They are not contiguous, since 0x0F, 0x10, 0x14 and 0x15 are unused, so
 * casting an arbitrary byte can yield an undefined member.
 */
namespace AT.Protocols.Register.Components
{
    public enum Unit
    {
        Ah = 0x01,
        J = 0x02,
        JperH = 0x03,
        Wh = 0x04,
        W = 0x05,
        L = 0x06,
        M3 = 0x07,
        LperH = 0x08,
        M3perH = 0x09,
        LperMin = 0x0A,
        LperS = 0x0B,
        TempC = 0x0C,
        g = 0x0D,
        gperH = 0x0E,
        V = 0x11,
        dBm = 0x12,
        bytes = 0x13,
        A = 0x16,
        As = 0x17,
        s = 0x18
    }
}
