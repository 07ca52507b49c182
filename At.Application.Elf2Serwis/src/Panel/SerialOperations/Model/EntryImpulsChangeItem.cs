/*
 * Row of a file that sets the begin states of four entries for the device at a network number. The
 * header must name the five columns in order. Each data row must have exactly five fields: a
 * network number from 1 to 250 and four entry values from 0 to MaxEntryValue. All five are stored
 * as their original text.
 */
using System;
using System.Globalization;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Panel.SerialOperations.Model.Enums;

namespace At.Application.Elf2Serwis.Panel.SerialOperations.Model {

    public class EntryImpulsChangeItem : ChangeItemBase {
        private const decimal MaxEntryValue = 255999999999.4294637295m;

        public string NetworkNumber { get; set; }


        public string EntryOne { get; set; }

        public string EntryTwo { get; set; }

        public string EntryThree { get; set; }

        public string EntryFour { get; set; }

        public EntryImpulsChangeItem()
        {
            OperationType = SerialOperationType.ChangeBeginState;
        }

        /// <summary>
        /// Uses NumberStyles.Number, so unlike serial and customer numbers, a value may carry a
        /// decimal point and the current culture's group separators.
        /// </summary>
        private static void ValidateEntry(string entry, int index)
        {
            if (!decimal.TryParse(entry, NumberStyles.Number, CultureInfo.CurrentCulture, out var entryValue)) {
                ThrowsException();
            }

            if (entryValue < 0 || entryValue > MaxEntryValue) {
                ThrowsException();
            }
        }


        public override void CheckHeader(string[] values)
        {
            // There is no Trim here; fields read through the repository's parser arrive already
            // trimmed.
            if (values[0].ToLower() != LanguageManager.Current.GetString("Valid_NetworkNumber", false).ToLower() ||
                values[1].ToLower() != LanguageManager.Current.GetString("Valid_EntryOne", false).ToLower() ||
                values[2].ToLower() != LanguageManager.Current.GetString("Valid_EntryTwo", false).ToLower() ||
                values[3].ToLower() != LanguageManager.Current.GetString("Valid_EntryThree", false).ToLower() ||
                values[4].ToLower() != LanguageManager.Current.GetString("Valid_EntryFour", false).ToLower()) {
                ThrowsException();
            }
        }


        public override void SetProperties(params string[] properties)
        {
            // The column count is checked before any value, so a short or long row gets its own
            // InvalidDataException instead of the general ArgumentException.
            if (properties.Length != 5) {
                throw new System.IO.InvalidDataException(LanguageManager.Current.GetString("Exception_NumbersOfColumn", false));
            }

            ValidateNetworkNumber(properties[0]);
            
            ValidateEntry(properties[1], 1);
            ValidateEntry(properties[2], 2);
            ValidateEntry(properties[3], 3);
            ValidateEntry(properties[4], 4);
            
            NetworkNumber = properties[0];

            EntryOne = properties[1];
            EntryTwo = properties[2];
            EntryThree = properties[3];
            EntryFour = properties[4];
            
        }

    }
}
