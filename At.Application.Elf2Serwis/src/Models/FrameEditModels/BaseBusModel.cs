/*
 * Shared validation for bus configuration forms. Only NetworkNumber is checked, through the
 * virtual ValidateNetworkNumber; its localized message reaches callers through the indexer, and
 * its result decides IsValid. Parity is never validated.
 */
using System;
using System.Linq;
using At.Application.Elf2Serwis.Languages;

namespace At.Application.Elf2Serwis.Models.FrameEditModels
{
    public abstract class BaseBusModel : FrameEditModelBase
    {
        public byte? NetworkNumber { get; set; }

        public bool Parity { get; set; }

        /// <summary>
        /// The single name that IsValid checks; other names passed to the indexer give no error.
        /// </summary>
        private readonly string[] PropertiesToValidate = {nameof(NetworkNumber)};

        /// <summary>
        /// Check if Model is valid
        /// </summary>
        public override bool IsValid => ((PropertiesToValidate)).All(name => GetValidationError(name) == null);

        /// <summary>
        /// Get all validation errors in one string
        /// </summary>
        public override string Error => null;

        /// <summary>
        /// Check if given <see cref="ParameterCloneable"/> is ok
        /// </summary>
        /// <param name="columnName">Item to check</param>
        /// <returns>Error message</returns>
        public override string this[string columnName] => GetValidationError(columnName);

        protected override string GetValidationError(string columnName)
        {
            if (Array.IndexOf(PropertiesToValidate, columnName) < 0)
                return null;

            string error = null;
            // Dispatches to the virtual method, so a derived override, such as a narrower range,
            // takes effect here and in IsValid.
            if (columnName == nameof(NetworkNumber))
                error = ValidateNetworkNumber();
            return error;
        }

        /// <summary>
        /// Accepts 1 to 250: null gives the not-a-number message, 0 or 251 gives the range message,
        /// and 250 passes.
        /// </summary>
        protected virtual string ValidateNetworkNumber()
        {
            if (NetworkNumber != null)
            {
                if (NetworkNumber == 0 || NetworkNumber > 250)
                    return LanguageManager.Current.GetString("Valid_NetworkNumberRange");
            }
            else
            {
                return LanguageManager.Current.GetString("Valid_NetworkNumberBeNumber");
            }
            return null;
        }
    }
}
