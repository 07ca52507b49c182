/*
 * Checks three selections of an entry-impulse view model and returns a localized error text for
 * the property named. Validate dispatches on the property name, and each check reads the current
 * value from the wrapped view model, so results follow its latest state.
 */
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.SerialOperations.Model.CSV;
using At.Application.Elf2Serwis.SerialOperations.Model.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using System.Text;


namespace At.Application.Elf2Serwis.Panel.EntryImpuls
{
    public class EntryImpulsElementViewModelValidator
    {
        EntryImpulsElementViewModel _entryImpulsElementViewModel;
        public EntryImpulsElementViewModelValidator(EntryImpulsElementViewModel entryImpulsElementViewModel)
        {
            // The view model is required because every check reads from it.
            _entryImpulsElementViewModel = entryImpulsElementViewModel ?? throw new ArgumentNullException(nameof(entryImpulsElementViewModel));
        }
        /// <summary>
        /// Returns null for names other than the three handled, an empty string when the value
        /// passes, or the localized message when it fails.
        /// </summary>
        internal string Validate(string columnName)
        {
            switch(columnName)
            {
                case nameof(EntryImpulsElementViewModel.SelectedImpulsType):
                    return ValidateSelectedImpulsType();
                case nameof(EntryImpulsElementViewModel.SelectedConstant):
                    return ValidateSelectedConstant();
                case nameof(EntryImpulsElementViewModel.SelectedAccurancy):
                    return ValidateSelectedAccurancy();
            }
            return null;
        }

        private string ValidateSelectedAccurancy()
        {
            // Both null and empty text count as missing.
            if(string.IsNullOrEmpty(_entryImpulsElementViewModel.SelectedAccurancy))
            {
                return LanguageManager.Current.GetString("Validate_SelectedAccurancy");
            }
            return string.Empty;
        }

        private string ValidateSelectedConstant()
        {
            string errors = string.Empty;
            if(string.IsNullOrEmpty(_entryImpulsElementViewModel.SelectedConstant))
            {
                errors = LanguageManager.Current.GetString("Validate_SelectedConstant");
            }
            
            return errors;
        }

        private string ValidateSelectedImpulsType()
        {
            string errors = string.Empty;
            // Impulse type is checked only for null, not for emptiness.
            if(_entryImpulsElementViewModel.SelectedImpulsType == null)
            {
                errors = LanguageManager.Current.GetString("Validate_SelectedImpulsType");
            }
            return errors;
        }
    }
}
