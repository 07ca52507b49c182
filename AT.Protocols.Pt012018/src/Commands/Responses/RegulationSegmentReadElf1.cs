/*
 * Same scheme as the 32-bit segment reply, but with 16-bit values. Two sets of 19 temperatures, Th
 * then Tl, are converted to and from a 76-byte payload at 2 bytes each. Only a 2-byte array is
 * tested for the error form, and an error reply leaves both arrays null. The value constructor
 * normalises both arrays to 19 entries before encoding, so OnEncode's fixed-size buffer always
 * matches them.
 */
using System;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    /// <summary>
    /// Răspuns la citirea unui segment din regulatorul de temperatură ELF1.
    /// </summary>
    public class RegulationSegmentReadElf1 : ResponseBase 
    {
        #region Properties

        /// <summary>
        /// Temperaturi active.
        /// </summary>
         public UInt16[] Th { get; private set; }
        /// <summary>
        /// Temperaturi La.
        /// </summary>
         public UInt16[] Tl { get; private set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="RegulationSegmentReadElf1"/>.
        /// </summary>
        public RegulationSegmentReadElf1()
            : base(CommandCodes.RegulationSegmentReadElf1) { }

        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="RegulationSegmentReadElf1"/>.
        /// </summary>
        /// <param name="encodedData">Date codificate binar.</param>
        public RegulationSegmentReadElf1(byte[] encodedData)
            : base(encodedData, CommandCodes.RegulationSegmentReadElf1) { }

        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="RegulationSegmentReadElf1"/>.
        /// </summary>
        /// <param name="th">Temperaturi active.</param>
        /// <param name="tl">Temperaturi La..</param>
        public RegulationSegmentReadElf1(UInt16[] th, UInt16[] tl)
            : base(CommandCodes.RegulationSegmentReadElf1)
        {
            // Array.Resize pads with zeros, truncates to 19, or creates 19 zeros from null. A
            // 19-element input is kept as the caller's own array.
            Array.Resize(ref th, 19);
            Th = th;
            Array.Resize(ref tl, 19);
            Tl = tl;
            // Called after both arrays are normalised, because OnEncode writes every entry into a
            // buffer sized for 19 each.
            EncodeContent();
        }

        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="RegulationSegmentReadElf1"/>.
        /// </summary>
        /// <param name="errorCode">Cod eroare.</param>
        public RegulationSegmentReadElf1(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.RegulationSegmentReadElf1) { }

        #endregion Constructors

        #region Overridden methods

        /// <summary>
        /// Decodifică datele dintr-un șir de octeți
        /// reprezentând datele în format binary.
        /// </summary>
        /// <param name="encodedData">Șir de octeți de decodificat.</param>
        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null)
                throw new ArgumentNullException("encodedData");

            // Only a 2-byte array can be an error reply here. Longer data is read as payload and
            // StatusCode is left as it was.
            if (encodedData.Length == 2)
                base.OnDecode(encodedData);

            // An error reply clears both arrays. A 2-byte reply without the error prefix goes on
            // to the length check below and is rejected.
            if (StatusCode != ErrorCodes.NoError && encodedData.Length == 2)
            {
                Th = null;
                Tl = null;
                return null;
            }

            // 19 × 2 + 19 × 2 = 76 bytes are required. Extra bytes are ignored.
            if (encodedData.Length < (19 * 2) + (19 * 2))
                throw new ArgumentOutOfRangeException("encodedData");

            // Th.
            Th = new UInt16[19];
            // Th[i] is read at offset 2i, covering bytes 0–37.
            for (int i = 0; i < Th.Length; i++)
                Th[i] = encodedData.ToUInt16(true, i * 2);
            // Tl.
            Tl = new UInt16[19];
            // Tl[i] sits at 38 + 2i, so Tl[0] is at 38 and Tl[18] at 74.
            for (int i = 0; i < Tl.Length; i++)
                Tl[i] = encodedData.ToUInt16(true, Th.Length * 2 + i * 2);

            // Return value.
            return null;
        }
        /// <summary>
        /// Codifică datele reprezentate de instanța curentă,
        /// într-un șir de octeți reprezentând datele în format binary.
        /// </summary>
        /// <param name="value">Valoare de codificat.</param>
        protected override byte[] OnEncode(object value)
        {
            // An error status is encoded by ResponseBase as its 2-byte reply.
            if (StatusCode != ErrorCodes.NoError)
                return base.OnEncode(value);

            // The buffer fits exactly 19 entries per array, the length the constructor and
            // OnDecode always give.
            Byte[] data = new Byte[(19 * 2) + (19 * 2)];

            // Arrays left null by a decoded error reply have no payload to encode.
            if (Th == null || Tl == null)
                throw new InvalidOperationException("No data to encode.");

            // Th.
            for (int i = 0; i < Th.Length; i++)
                Th[i].GetBytes(true, data, i * 2);
            // Tl.
            for (int i = 0; i < Tl.Length; i++)
                Tl[i].GetBytes(true, data, Th.Length * 2 + i * 2);

            // Return data.
            return data;
        }

        #endregion Overridden methods
    }
}
