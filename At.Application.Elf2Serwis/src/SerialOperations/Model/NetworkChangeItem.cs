/*
 * Holds one network-address change row: a serial number and a network number, both validated
 * before being stored as text, with the operation type ChangeNetworkAddress.
 */
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.SerialOperations.Model.Enums;

namespace At.Application.Elf2Serwis.SerialOperations.Model
{
    public class NetworkChangeItem : ChangeItemBase
    {
        public string SerialNumber { get; set; }
        public string NetworkNumber { get; set; }

        public NetworkChangeItem()
        {
            OperationType = SerialOperationType.ChangeNetworkAddress;
        }

        public override void CheckHeader(string[] values)
        {
            if (values[0].ToLower().Trim() != LanguageManager.Current.GetString("Valid_SerialNumber").ToLower() ||
                values[1].ToLower().Trim() != LanguageManager.Current.GetString("Valid_NetworkNumber").ToLower())
            {
                ThrowsExeption();
            }
        }

        public override void SetProperties(params string[] properties)
        {
            // The serial number must parse to a value from 0 to 999999999 and the network number
            // must be 1 to 250. The properties are set only after both checks pass.
            ValidateSerialNumber(properties[0]);

            ValidateNetworkNumber(properties[1]);

            SerialNumber = properties[0];
            NetworkNumber = properties[1];
        }
    }
}
