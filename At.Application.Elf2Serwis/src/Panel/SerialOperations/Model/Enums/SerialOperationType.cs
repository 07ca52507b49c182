/*
 * Three serial operation kinds numbered 0 to 2; ChangeNetworkAddress is the default value.
 */
namespace At.Application.Elf2Serwis.Panel.SerialOperations.Model.Enums
{
    public enum SerialOperationType
    {
        ChangeNetworkAddress,
        ChangeCustomerNumber,
        ChangeBeginState,
    }
}
