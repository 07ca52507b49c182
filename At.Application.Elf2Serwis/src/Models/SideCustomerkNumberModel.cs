/*
 * Validates a customer number alongside the base class's serial number for a form bound through
 * IDataErrorInfo. The indexer returns a localized error for FactoryNumber or CustomerNumber, and
 * IsValid is true only when neither of them has an error.
 */
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using System.Text;

namespace At.Application.Elf2Serwis.Models
{
    public class SideCustomerkNumberModel : SideSerialNumberModelBase
    {
        public uint CustomerNumber { get; set; }
        public override bool IsValid
        {
            get
            {
                foreach (string prop in PropertiesToValid)
                    if (GetValidateError(prop) != null)
                        return false;

                return true;
            }
        }

        protected override string GetValidateError(string propertyName)
        {
            string result = null;

            switch (propertyName)
            {
                // The key "FactoryNumber" checks SerialNumber through the base class. Any name not
                // listed in this switch returns null.
                case "FactoryNumber":
                    result = FactoryNumberValidate();
                    break;
                case nameof(CustomerNumber):
                    result = CustomerNumberValidate();
                    break;
            }
            return result;
        }



        private string CustomerNumberValidate()
        {
            // Allows 0 through 99999999; for example, 100000000 gets the range message.
            if(CustomerNumber > 99999999)
                return LanguageManager.Current.GetString("Valid_CustomerNumberRange");
            return null;
        }

        private readonly string[] PropertiesToValid = new[]
        {
            "FactoryNumber",
            nameof(CustomerNumber),
        };

        /// <summary>
        /// There is no error for the whole object; errors come per property through the indexer.
        /// </summary>
        public override string Error => null;

        public override string this[string columnName] => GetValidateError(columnName);
    }
}
