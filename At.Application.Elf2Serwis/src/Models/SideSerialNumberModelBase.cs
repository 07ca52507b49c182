/*
 * Base for serial-number forms: holds SerialNumber, which starts at 1, and a shared range check
 * that derived classes call from their own per-property validation.
 */
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using System.ComponentModel;
using System.Text;

namespace At.Application.Elf2Serwis.Models
{
    public abstract class SideSerialNumberModelBase : IDataErrorInfo
    {
        public uint SerialNumber { get; set; } = 1;

        public abstract bool IsValid { get; }

        public abstract string Error { get; }

        public abstract string this[string columnName] { get; }

        protected string FactoryNumberValidate()
        {
            // Accepts 1 through 99999999, so 0 fails and the default of 1 passes.
            if (SerialNumber < 1 || SerialNumber > 99999999)
                return LanguageManager.Current.GetString("Valid_IndustryNumberRange");
            return null;
        }



        protected abstract string GetValidateError(string propertyName);

    }
}
