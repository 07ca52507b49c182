/*
 * Shared base for the rows of serial-operation files. Subclasses parse their own columns through
 * the protected checks here, and any bad value throws one localized ArgumentException. Each item
 * also carries an ordinal, a status that starts at Ready, and an operation type set by the
 * subclass constructor. It also keeps an error text that Dispose and ClearErrors reset.
 */
using System;
using System.Globalization;
using System.Linq;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Panel.SerialOperations.Model.Enums;
using At.Application.Elf2Serwis.Panel.SerialOperations.Model.Interfaces;

namespace At.Application.Elf2Serwis.Panel.SerialOperations.Model {

    public abstract class ChangeItemBase : ISerialOperationItem, IDisposable {
        private const int MaxFactoryNumber = 999999999;
        private const int MaxCustomerNumber = 999999999;
        private string _errorsList = string.Empty;

        public abstract void CheckHeader(string[] values);
        public abstract void SetProperties(params string[] properties);

        public uint OrdinalNumber { get; set; }

        public bool HasError {
            get { return !string.IsNullOrEmpty(ErrorList.Trim()); }
        }

        public string ErrorList {
            get { return _errorsList; }
            set {
                // Appends value as a new line unless it already equals one of the existing lines.
                // For example, after "A" is set the text is "A" plus a newline, and setting "A"
                // again changes nothing. An empty value is never added, because the split always
                // yields an empty entry.
                if (_errorsList.Split(new[] { Environment.NewLine }, StringSplitOptions.None).Contains(value)) {
                    return;
                }

                _errorsList = _errorsList + value + Environment.NewLine;
            }
        }

        public SerialOperationStatus Status { get; set; } = SerialOperationStatus.Ready;

        public SerialOperationType OperationType { get; protected set; }


        /// <summary>
        /// Accepts only whole numbers from 1 to 250. Text that does not fit a byte, such as 300 or
        /// letters, fails the parse and throws before the range check.
        /// </summary>
        protected virtual void ValidateNetworkNumber(string entry) {
            if (!byte.TryParse(entry, out var networkNumber)) {
                ThrowsException();
            }

            if (networkNumber == 0 || networkNumber > 250) {
                ThrowsException();
            }
        }


        /// <summary>
        /// Allows integers from 0 to 999999999 in the current culture. A minus sign parses, but a
        /// negative value fails the range test.
        /// </summary>
        protected virtual void ValidateSerialNumber(string entry) {
            if (!decimal.TryParse(entry, NumberStyles.Integer, CultureInfo.CurrentCulture, out var serialValue)) {
                ThrowsException();
            }

            if (serialValue < 0 || serialValue > MaxFactoryNumber) {
                ThrowsException();
            }
        }

        protected virtual void ValidateCustomerNumber(string entry) {
            if (!decimal.TryParse(entry, NumberStyles.Integer, CultureInfo.CurrentCulture, out var entryValue)) {
                ThrowsException();
            }

            if (entryValue < 0 || entryValue > MaxCustomerNumber) {
                ThrowsException();
            }
        }

        protected static void ThrowsException()
        {
            throw new ArgumentException(LanguageManager.Current.GetString("Valid_FileErro", false));
        }


        public virtual void Dispose()
        {
            ClearErrors();
        }

        public void ClearErrors()
        {
            _errorsList = string.Empty;
        }
    }
}
