/*
 * Base for one parsed row of a serial-operation import. Subclasses check the header cells in
 * CheckHeader, then validate and store a row's cells in SetProperties using the shared validators
 * here; each validator throws an ArgumentException with a localized message on bad input. Error
 * text for the row collects in ErrorList, which drives HasError, and Dispose does nothing but
 * clear it.
 */
using System;
using System.Globalization;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.SerialOperations.Model.Enums;
using At.Application.Elf2Serwis.SerialOperations.Model.Interfaces;

namespace At.Application.Elf2Serwis.SerialOperations.Model
{
    public abstract class ChangeItemBase : ISerialOperationItem, IDisposable
    {
        private const int MaxFactoryNumber = 999999999;
        private const int MaxCustomerNumber = 999999999;

        private string _errorsList = string.Empty;
        public abstract void CheckHeader(string[] values);

        public abstract void SetProperties(params string[] properties);

        public uint OrdinalNumber { get; set; }
        public bool HasError => !String.IsNullOrEmpty(ErrorList.Trim());

        public SerialOperationStatus Status { get; set; } = SerialOperationStatus.Ready;

        /// <summary>
        /// Assigning appends the value plus a newline instead of replacing the text. A value
        /// already contained in the list is ignored, so assigning "x" twice keeps one entry; an
        /// empty string is always contained, so it adds nothing.
        /// </summary>
        public string ErrorList
        {
            get { return _errorsList; }
            set
            {
                if (_errorsList.Contains(value))
                    return;
                _errorsList += value + Environment.NewLine;
            }
        }

        public SerialOperationType OperationType { get; protected set; }

        /// <summary>
        /// Accepts 1 to 250. Text that is not a byte, such as "300", fails the parse, and "0" or
        /// "251" fail the range check.
        /// </summary>
        protected virtual void ValidateNetworkNumber(string entry)
        {
            byte result;
            if (!byte.TryParse(entry, out result)) ThrowsExeption();
            if (result == 0 || result > 250) ThrowsExeption();
        }
        /// <summary>
        /// NumberStyles.Any with the current culture accepts group separators, currency symbols and
        /// exponents. The parsed value must lie within 0 to MaxFactoryNumber inclusive.
        /// </summary>
        protected virtual void ValidateSerialNumber(string entry)
        {
            decimal result;
            if (!decimal.TryParse(entry, NumberStyles.Any, CultureInfo.CurrentCulture, out result))
                ThrowsExeption();
            if (result < 0 || result > MaxFactoryNumber)
                ThrowsExeption();
        }

        protected virtual void ValidateCustomerNumber(string entry)
        {
            decimal result;
            if (!decimal.TryParse(entry, NumberStyles.Any, CultureInfo.CurrentCulture, out result))
                ThrowsExeption();
            if (result < 0 || result > MaxCustomerNumber)
                ThrowsExeption();
        }

        /// <summary>
        /// Never returns, so the validators stop at a failed TryParse before the range check is
        /// reached.
        /// </summary>
        protected void ThrowsExeption()
        {
            throw new ArgumentException(LanguageManager.Current.GetString("Valid_FileErro"));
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
