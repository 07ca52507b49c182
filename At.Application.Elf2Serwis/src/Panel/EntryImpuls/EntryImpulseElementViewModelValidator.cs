/*
 * Checks the element view model's three selections when asked for a property by name, for use by
 * its IDataErrorInfo indexer. Names are matched with nameof against the view model's properties. A
 * non-empty localized message marks a missing selection and an empty string marks a valid one. Any
 * other property name returns null.
 */
using At.Application.Elf2Serwis.Languages;
using System;

namespace At.Application.Elf2Serwis.Panel.EntryImpuls
{
    public class EntryImpulseElementViewModelValidator
    {
        private EntryImpulsElementViewModel _entryImpulseElementViewModel;

        public EntryImpulseElementViewModelValidator(EntryImpulsElementViewModel entryImpulsElementViewModel)
        {
            _entryImpulseElementViewModel = entryImpulsElementViewModel ?? throw new ArgumentNullException(nameof(entryImpulsElementViewModel));
        }

        internal string Validate(string columnName)
        {
            switch (columnName)
            {
                case nameof(_entryImpulseElementViewModel.SelectedImpulsType):
                    return ValidateSelectedImpulseType();

                case nameof(_entryImpulseElementViewModel.SelectedConstant):
                    return ValidateSelectedConstant();

                case nameof(_entryImpulseElementViewModel.SelectedAccurancy):
                    return ValidateSelectedAccuracy();

                default:
                    return null;
            }
        }

        private string ValidateSelectedAccuracy()
        {
            // An empty accuracy counts as missing, the same as null, because resets set it to an
            // empty string.
            if (!string.IsNullOrEmpty(_entryImpulseElementViewModel.SelectedAccurancy))
            {
                return string.Empty;
            }

            return LanguageManager.Current.GetString($"Validate_SelectedAccurancy", false);
        }

        private string ValidateSelectedConstant()
        {
            string resoult = string.Empty;

            if (string.IsNullOrEmpty(_entryImpulseElementViewModel.SelectedConstant))
            {
                resoult = LanguageManager.Current.GetString($"Validate_SelectedConstant", false);
            }

            return resoult;
        }

        private string ValidateSelectedImpulseType()
        {
            string resoult = string.Empty;

            // Only null is rejected; type value 0 is a valid selection.
            if (_entryImpulseElementViewModel.SelectedImpulsType == null)
            {
                resoult = LanguageManager.Current.GetString($"Validate_SelectedImpulsType", false);
            }

            return resoult;
        }
    }
}
