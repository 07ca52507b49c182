/*
 * Byte code saying why memory is flagged as damaged: a communication failure or a CRC error.
 */
namespace AT.Protocols.Pt012018.Enums
{
    public enum MemoryDamagedErrorTypes : byte
    {
        ErrorOfCommunicationWithMemory = 0,
        CrcError = 1
    }
}
