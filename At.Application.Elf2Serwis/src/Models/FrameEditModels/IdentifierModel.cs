/*
 * Holds a device's four nullable identifiers and reports per-field errors through
 * FrameEditModelBase's IDataErrorInfo members. Unlike the event-threshold model, validation is
 * always on. SerialNumber, FactoryNumber and PID only need a value. ClientNumber must also fall
 * within a range. IsValid and the indexer share GetValidationError, so they always agree.
 */
using System;
using System.ComponentModel.DataAnnotations;
using At.Application.Elf2Serwis.Languages;

namespace At.Application.Elf2Serwis.Models.FrameEditModels
{
    public class IdentifierModel : FrameEditModelBase
    {
        /// <summary>
        /// Names that GetValidationError handles and IsValid goes through; these must match the
        /// switch cases.
        /// </summary>
        private readonly string[] PropertiesToValidate = { nameof(SerialNumber), nameof(ClientNumber), nameof(FactoryNumber), nameof(PID) };

        public uint? SerialNumber { get; set; }

        public uint? ClientNumber { get; set; }

        public uint? FactoryNumber { get; set; }

        public uint? PID { get; set; }

        public override ParameterCloneable Clone()
        {
            // A shallow copy; all four identifiers are nullable value types, so the clone is
            // independent of the original.
            return (IdentifierModel)MemberwiseClone();
        }

        public override string Error => null;

        public override bool IsValid
        {
            get
            {
                foreach (var property in PropertiesToValidate)
                {
                    if (GetValidationError(property) != null)
                        return false;
                }

                return true;
            }
        }

        public override string this[string columnName] => GetValidationError(columnName);

        protected override string GetValidationError(string columnName)
        {
            // Names outside the list return no error.
            if (Array.IndexOf(PropertiesToValidate, columnName) < 0)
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
            }

            return result;
        }

        /// <summary>
        /// The empty-field message here is a fixed string, not a LanguageManager resource, so it
        /// does not follow the selected language.
        /// </summary>
        private string CheckIsNull(uint? value)
        {
            if (value == null)
                return "Pole nie może byc puste";

            return null;
        }

        /// <summary>
        /// Null gives the fixed empty-field message, and values outside 1 to 99999999 give the
        /// localized range message. For example, 0 and 100000000 fail, while 12345678 returns null.
        /// </summary>
        private string ValidateClientNumber()
        {
            if (ClientNumber == null)
                return "Pole nie może byc puste";

            if (ClientNumber == 0 || ClientNumber > 99999999)
                return LanguageManager.Current.GetString("Valid_CustomerNumberRange");

            return null;
        }
    }
}
