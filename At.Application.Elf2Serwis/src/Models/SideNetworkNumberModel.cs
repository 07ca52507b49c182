/*
 * Validates a side-bar entry of a factory number and a network number, building on
 * SideSerialNumberModelBase. IsValid and the indexer both go through GetValidateError, which
 * passes FactoryNumber to FactoryNumberValidate and NetworkNumber to the range check defined here.
 */
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using System.Text;

namespace At.Application.Elf2Serwis.Models
{
    public class SideNetworkNumberModel : SideSerialNumberModelBase
    {
        /// <summary>
        /// Starts at 1, the lowest valid number, so a new model passes the network check.
        /// </summary>
        public byte NetworkNumber { get; set; } = 1;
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
                case "FactoryNumber":
                    result = FactoryNumberValidate();
                    break;
                case nameof(NetworkNumber):
                    result = NetworkNumberValidate();
                    break;
            }
            return result;
        }



        private string NetworkNumberValidate()
        {
            // The valid range is 1 to 250. Both 0 and 251 fail with the localized range message.
            if (NetworkNumber < 1 || NetworkNumber > 250)
                return LanguageManager.Current.GetString("Valid_NetworkNumberRange");
            return null;
        }

        /// <summary>
        /// FactoryNumber is a string literal, unlike the nameof used for NetworkNumber. It must
        /// match the case in GetValidateError, or IsValid would skip it.
        /// </summary>
        private readonly string[] PropertiesToValid = new[]
        {
            "FactoryNumber",
            nameof(NetworkNumber),
        };

        public override string Error => null;

        public override string this[string columnName] => GetValidateError(columnName);
    }
}
