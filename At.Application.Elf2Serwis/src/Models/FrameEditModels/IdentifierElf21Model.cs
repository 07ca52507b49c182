/*
 * Holds a device's identifying numbers for editing and validation: serial, client, factory and
 * PID, plus a serial-number prefix. Both the indexer and IsValid go through GetValidationError,
 * which checks only the names in _propertiesToValidate and returns null when a value passes. The
 * three plain numbers only need to be present. The client number is range-checked, and the prefix
 * must be exactly six characters long.
 */
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace At.Application.Elf2Serwis.Models.FrameEditModels
{
    public class IdentifierElf21Model : FrameEditModelBase
    {
        #region Properties

        public uint? SerialNumber { get; set; }
        public uint? ClientNumber { get; set; }
        public uint? FactoryNumber { get; set; }
        public uint? PID { get; set; }
        public string Prefix { get; set; }

        #endregion Properties

        public override ParameterCloneable Clone()
        {
            return (IdentifierElf21Model)this.MemberwiseClone();
        }

        #region IDataErrorInfo

        public override string Error => null;

        public override bool IsValid => _propertiesToValidate.All(name => GetValidationError(name) == null);


        public override string this[string columnName] => GetValidationError(columnName);

        #endregion IDataErrorInfo

        #region Validation

        /// <summary>
        /// The message for an empty field is fixed Polish text, while the range and prefix messages
        /// come localized from LanguageManager.
        /// </summary>
        private static string CheckIsNull(uint? value) => value == null ? "Pole nie może byc puste" : null;

        private string ValidateClientNumber()
        {
            if (ClientNumber == null)
                return "Pole nie może byc puste";
            // Accepts values from 1 to 99999999, the largest eight-digit number. Both 0 and
            // 100000000 return the localized range message.
            if (ClientNumber.Value == 0 || ClientNumber.Value > 99999999)
                return LanguageManager.Current.GetString("Valid_CustomerNumberRange");
            return null;
        }

        private string ValidateSnPrefix()
        {
            if (Prefix == null)
                return "Pole nie może byc puste";
                // Only the length is counted, and the content is not inspected: "ABC123" passes,
                // while "ABC12" fails.
                return Prefix.Length == 6 ? null : LanguageManager.Current.GetString("Validation_SnPrefix");
        }



        #endregion Validation

        protected override string GetValidationError(string columnName)
        {
            // Names outside the list return null at once, so the indexer treats unknown columns as
            // valid.
            if (!_propertiesToValidate.Contains(columnName))
                return null;

            string result = null;
            switch (columnName)
            {
                case nameof(SerialNumber):
                    result = CheckIsNull(SerialNumber);
                    break;
                case nameof(FactoryNumber):
                    result = CheckIsNull(FactoryNumber);
                    break;
                case nameof(PID):
                    result = CheckIsNull(PID);
                    break;
                case nameof(ClientNumber):
                    result = ValidateClientNumber();
                    break;

                case nameof(Prefix):
                    result = ValidateSnPrefix();
                    break;


            }
            return result;
        }

        /// <summary>
        /// Every property of the class is listed here, so IsValid covers them all. A new property
        /// needs both an entry here and a case in the switch before it is checked.
        /// </summary>
        private readonly string[] _propertiesToValidate = new[]
        {
            nameof(SerialNumber),
            nameof(ClientNumber),
            nameof(FactoryNumber),
            nameof(PID),
            nameof(Prefix)
        };
    }
}
