/*
 * Holds one customer-number change row: a serial number and a customer number, validated and then
 * stored as text, with the operation type ChangeCustomerNumber.
 */
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.SerialOperations.Model.Enums;

namespace At.Application.Elf2Serwis.SerialOperations.Model
{
    public class CustomerChangeItem : ChangeItemBase
    {
        public string SerialNumber { get; set; }
        public string CustomerNumber { get; set; }

        public CustomerChangeItem()
        {
            OperationType = SerialOperationType.ChangeCustomerNumber;
        }

        public override void CheckHeader(string[] values)
        {
            // Header cells are trimmed and compared case-insensitively with the localized column
            // names, so the file must use the names of the current UI language.
            if (values[0].ToLower().Trim() != LanguageManager.Current.GetString("Valid_SerialNumber").ToLower() ||
                values[1].ToLower().Trim() != LanguageManager.Current.GetString("Valid_CustomerNumber").ToLower())
            {
                ThrowsExeption();
            }
        }

        public override void SetProperties(params string[] properties)
        {
            // Both cells are validated before any assignment, so a rejected row leaves the
            // properties unchanged.
            ValidateSerialNumber(properties[0]);

            ValidateCustomerNumber(properties[1]);

            SerialNumber = properties[0];
            CustomerNumber = properties[1];
        }
    }
}
