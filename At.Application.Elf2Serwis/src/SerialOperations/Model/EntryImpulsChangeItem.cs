/*
 * Holds one begin-state change row: a network number followed by four entry values, in the same
 * column order in the header and the data row. SetProperties rejects a row that does not have
 * exactly five cells with an InvalidDataException. It then validates every cell and stores all
 * five as text only after all of them pass, so a failing row leaves the earlier values in place.
 */
using System;
using System.Globalization;
using System.IO;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.SerialOperations.Model.Enums;

namespace At.Application.Elf2Serwis.SerialOperations.Model
{
    public class EntryImpulsChangeItem : ChangeItemBase
    {
        /// <summary>
        /// Upper limit for each entry, built with the decimal constructor from its three 32-bit
        /// integer parts, a positive sign and a scale of 10, so it carries ten decimal places.
        /// </summary>
        private static readonly decimal MaxEntryValue = new decimal(-1813048593, -954006392, 138, false, 10);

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
        /// Parses the same way as the serial-number validator, but the only range check is the
        /// upper bound MaxEntryValue.
        /// </summary>
        private void ValidateEntry(string entry, int index)
        {
            Decimal result;
            if (!Decimal.TryParse(entry, NumberStyles.Any, CultureInfo.CurrentCulture, out result))
                ThrowsExeption();
            if (result > MaxEntryValue)
                ThrowsExeption();
        }

        public override void CheckHeader(string[] values)
        {
            // Cells are lower-cased but not trimmed, so a header cell with surrounding spaces
            // fails the match.
            if (values[0].ToLower() != LanguageManager.Current.GetString("Valid_NetworkNumber").ToLower() ||
                values[1].ToLower() != LanguageManager.Current.GetString("Valid_EntryOne").ToLower() ||
                values[2].ToLower() != LanguageManager.Current.GetString("Valid_EntryTwo").ToLower() ||
                values[3].ToLower() != LanguageManager.Current.GetString("Valid_EntryThree").ToLower() ||
                values[4].ToLower() != LanguageManager.Current.GetString("Valid_EntryFour").ToLower())
            {
                ThrowsExeption();
            }
        }

        public override void SetProperties(params string[] properties)
        {
            if (properties.Length != 5)
            {
                throw new InvalidDataException(LanguageManager.Current.GetString("Exception_NumbersOfColumn"));
            }

            ValidateNetworkNumber(properties[0]);
            this.ValidateEntry(properties[1], 1);
            this.ValidateEntry(properties[2], 2);
            this.ValidateEntry(properties[3], 3);
            this.ValidateEntry(properties[4], 4);

            NetworkNumber = properties[0];
            EntryOne = properties[1];
            EntryTwo = properties[2];
            EntryThree = properties[3];
            EntryFour = properties[4];
        }
    }
}
