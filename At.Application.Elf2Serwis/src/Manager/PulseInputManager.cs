/*
 * Loads the list of pulse input types from an encrypted, tab-separated file and exposes it through
 * one lazily created shared instance. On the first read of Current, the constructor decrypts the
 * file and renames its column headers so CsvHelper can map them onto PulseInputComponent records.
 * Each record is then wrapped in an EntryPulsInputModel marked active. PulsInput and
 * EntryPulsInputModel split a pulse type byte the same way: top bit state, next bit unit, last six
 * bits power of ten. Dispose only empties the list, and Current keeps returning the same instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using At.Application.Decryptor;
using At.Application.Elf2Serwis.Enums;
using At.Application.Elf2Serwis.Manager.Interfaces;
using CsvHelper;
using CsvHelper.TypeConversion;
using System.Threading;
using At.Application.Elf2Serwis.Manager.Models;

namespace At.Application.Elf2Serwis.Manager
{
    internal class PulseInputManager : IPulseInputManager
    {
        #region Constructors
        
        private PulseInputManager()
        {
            try
            {
                // Any failure here escapes the constructor. Lazy caches an exception thrown by its
                // factory, so later reads of Current rethrow it instead of retrying.
                ReloadImpulsList();

            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #region Fields

        private bool _disposed;
        #endregion

        #region Properties
        
        public static PulseInputManager Current => _implementation.Value;

        private static PulseInputManager GetPulseInputManagerManager()
        {
            return new PulseInputManager();
        }

        public IEnumerable<IEntryPulsInputModel> ImpulsList { get; private set; }

        #endregion

        #region Public methods
        
        public void Dispose()
        {
            _disposed = true;
            ImpulsList = new List<IEntryPulsInputModel>();
        }

        #endregion

        #region Private methods
        
        private void ReloadImpulsList()
        {
            List<PulseInputComponent> impulsList = new List<PulseInputComponent>();

            var filePath = ApplicationManager.Current.ApplicatioContentPath+"\\Files\\ImpulsType.dat";
            // The decrypted file is read as text and parsed entirely from memory below.
            var model = Decrypt.FileDecrypt(filePath);

            // Renaming is done on the whole decrypted text before parsing, because CsvHelper
            // matches header names to property names.
            model = ReplaceHeader(model);

            // Decimal columns accept any number style in the current culture, so the separators
            // follow the machine's regional settings.
            var decimalOptions = (new TypeConverterOptions
            {
                NumberStyle = NumberStyles.Any,
                CultureInfo = CultureInfo.CurrentCulture
            });

            using (StringReader sr = new StringReader(model))
            using (CsvReader csvReader = new CsvReader(sr))
            {
                csvReader.Configuration.TypeConverterOptionsCache.AddOptions<decimal>(decimalOptions);
                csvReader.Configuration.Delimiter = "\t";
                impulsList = csvReader.GetRecords<PulseInputComponent>().ToList();

            }

            // Wrapping each record also decodes its pulse type into unit and power of ten.
            ImpulsList = impulsList.Select(s => new EntryPulsInputModel(s) { State = State.Activ }).ToList();

        }

        private string ReplaceHeader(string content)
        {
            var model = (string)content.Clone();
            if (model.ToLower().Contains("stala")) model = model.Replace("stala", "Constant");
            if (model.ToLower().Contains("dokladnosc")) model = model.Replace("dokladnosc", "Accuracy");
            if (model.ToLower().Contains("typ")) model = model.Replace("typ", "PulsType");
            if (model.ToLower().Contains("dzielnik")) model = model.Replace("dzielnik", "PulseDivisor");
            if (model.ToLower().Contains("waga")) model = model.Replace("waga", "PulseWeight");

            return model;
        }

        #endregion

        #region Lazy member
        /// <summary>
        /// ExecutionAndPublication lets only one thread run the factory, so concurrent first reads
        /// of Current share one instance.
        /// </summary>
        private static Lazy<PulseInputManager> _implementation = new Lazy<PulseInputManager>(() => GetPulseInputManagerManager(), LazyThreadSafetyMode.ExecutionAndPublication);
        #endregion
    }

    public class PulsInput: ICloneable
    {
        #region Properties
        
        public String Description { get; set; }

        public State InputStateStat { get; set; }

        public PowerOfTen PowerOfTen { get; set; }

        public Unit Unit { get; set; }

        public ushort PulseDivisor { get; set; }

        public ushort PulseWeight { get; set; }

    

        #endregion

        #region Constructors
        
        public PulsInput()
        {

        }
        public PulsInput(string[] properties)
        {
            String s1 = properties[0];
            // Description is the text before the first space. If there is no space, IndexOf
            // returns -1 and Substring throws.
            Description = s1.Substring(0, s1.IndexOf(" "));
            PulseDivisor = ushort.Parse(properties[2]);
            PulseWeight = ushort.Parse(properties[3]);

            // Example: "133" gives 10000101, so the state bit is 1, the unit bit is 0, and the
            // power-of-ten bits are 000101, which is 5. Values above 255 fail in byte.Parse.
            string bitString = Convert.ToString(byte.Parse(properties[1]), 2).PadLeft(8, '0');

            InputStateStat = (State)byte.Parse(bitString.Substring(0, 1));
            Unit = (Unit)byte.Parse(bitString.Substring(1, 1));
            String powerOfTen = bitString.Substring(2);
            PowerOfTen = (PowerOfTen)Convert.ToByte(powerOfTen, 2);

        }

      
        #endregion

        #region Methods
        /// <summary>
        /// Reads the string as 8-character binary groups and drops trailing bits that do not fill a
        /// group. For example, "0000000111" gives one byte, 1.
        /// </summary>
        public static byte[] GetBytes(string bitString)
        {
            return Enumerable.Range(0, bitString.Length / 8).
                Select(pos => Convert.ToByte(
                    bitString.Substring(pos * 8, 8),
                    2)).ToArray();
        }
        #endregion

        #region  Methods Clone

        public object Clone()
        {
            // This is a shallow copy, and every property is a value type or a string.
            return MemberwiseClone();
        }
        #endregion



    }

    public class EntryPulsInputModel :  IEntryPulsInputModel, ICloneable
    {
        #region Constructors

        public EntryPulsInputModel(IPulseInputComponent pulseInput)
        {
            PulseInput = pulseInput;
            var value = GetImpulsTypeAsStringOfBits();
            PowerOfTen = GetPowerOfTenn(value);
            Unit = GetUnit(value);
        }

        public EntryPulsInputModel()
        {
            
        }
        #endregion

        private string GetImpulsTypeAsStringOfBits()
        {
            // The text of PulsType must parse as a byte. It is then written as eight binary digits
            // with leading zeros, the same as in PulsInput.
            return Convert.ToString(byte.Parse(PulseInput.PulsType.ToString()), 2).PadLeft(8, '0');
        }

        #region Properties
        
        public State State { get; set; } = State.Activ;

        public PowerOfTen PowerOfTen { get; set; }

        public Unit Unit { get; set; }

        public IPulseInputComponent PulseInput { get; set; }
        #endregion

        #region Methods Clone

        public object Clone()
        {
            // MemberwiseClone is shallow, so the copy shares the same PulseInput object with the
            // original.
            return (EntryPulsInputModel)MemberwiseClone();
        }

        #endregion

        #region Static
        private static PowerOfTen GetPowerOfTenn(string value)
        {
            // Takes the last six bits as a binary number. For example, 00001010 gives 001010,
            // which is 10.
            return (PowerOfTen)Convert.ToByte(value.Substring(2), 2);
        }

        private static Unit GetUnit(string value)
        {
            // The second bit from the left alone selects the unit.
            return (Unit)byte.Parse(value.Substring(1, 1));
        }

        private static State GetState(string value)
        {
            return (State)byte.Parse(value.Substring(0, 1));
        }

        #endregion
    }
}
