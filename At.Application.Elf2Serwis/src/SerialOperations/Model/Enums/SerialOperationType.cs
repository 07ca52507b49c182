/*
 * Kinds of change a serial operation applies; values start at zero.
 */
namespace At.Application.Elf2Serwis.SerialOperations.Model.Enums
{
    public enum SerialOperationType : int
    {
        ChangeNetworkAddress,
        ChangeCustomerNumber,
        ChangeBeginState
    }
}
