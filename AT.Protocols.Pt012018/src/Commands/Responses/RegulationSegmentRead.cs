/*
 * Holds two fixed sets of 19 unsigned 32-bit temperatures, Th and Tl, and converts them to and
 * from a 152-byte payload. All Th values come first, then all Tl values, at 4 bytes each. Only a
 * 2-byte array is offered to ResponseBase to detect an error reply, and in that case both arrays
 * are cleared to null. The value constructor normalises both arrays to 19 entries before encoding,
 * because OnEncode sizes its buffer from that fixed count.
 */
using System;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    /// <summary>
    /// Segment regulator citire.
    /// </summary>
    public class RegulationSegmentRead : ResponseBase 
    {
        #region Properties

        /// <summary>
        /// Temperaturi active [10^-3°C].
        /// </summary>
        public UInt32[] Th { get; private set; }
        /// <summary>
        /// Temperaturi La [10^-3°C].
        /// </summary>
        public UInt32[] Tl { get; private set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="RegulationSegmentRead"/>.
        /// </summary>
        public RegulationSegmentRead()
            : base(CommandCodes.RegulationSegmentRead) { }

        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="RegulationSegmentRead"/>.
        /// </summary>
        /// <param name="encodedData">Date codificate binar.</param>
        public RegulationSegmentRead(byte[] encodedData)
            : base(encodedData, CommandCodes.RegulationSegmentRead) { }

        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="RegulationSegmentRead"/>.
        /// </summary>
        /// <param name="th">Temperaturi active [10^-3°C].</param>
        /// <param name="tl">Temperaturi La [10^-3°C].</param>
        public RegulationSegmentRead(UInt32[] th, UInt32[] tl)
            : base(CommandCodes.RegulationSegmentRead)
        {
            // Array.Resize pads a shorter array with zeros, cuts a longer one to 19, and turns
            // null into 19 zeros. An input that already has 19 elements is stored as the caller's
            // own array.
            Array.Resize(ref th, 19);
            Th = th;
            Array.Resize(ref tl, 19);
            Tl = tl;
            // Called once both arrays are normalised. OnEncode writes Th.Length and Tl.Length
            // entries into a buffer sized for 19 each.
            EncodeContent();
        }

        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="RegulationSegmentRead"/>.
        /// </summary>
        /// <param name="errorCode">Cod eroare.</param>
        public RegulationSegmentRead(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.RegulationSegmentRead) { }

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

            // Only a 2-byte array is checked for the error form. Longer data is treated as payload
            // without touching StatusCode.
            if (encodedData.Length == 2)
                base.OnDecode(encodedData);

            // An error reply carries no temperatures, so both arrays are set to null. A 2-byte
            // reply without the error prefix falls through and fails the length check below.
            if (StatusCode != ErrorCodes.NoError && encodedData.Length == 2)
            {
                Th = null;
                Tl = null;
                return null;
            }

            // 19 × 4 + 19 × 4 = 152 bytes are required. Extra bytes are ignored.
            if (encodedData.Length < (19 * 4) + (19 * 4))
                throw new ArgumentOutOfRangeException("encodedData");

            // Th.
            Th = new UInt32[19];
            // Th[i] is read at offset 4i, covering bytes 0–75.
            for (int i = 0; i < Th.Length; i++)
                Th[i] = encodedData.ToUInt32(true, i * 4);
            // Tl.
            Tl = new UInt32[19];
            // Tl follows Th: Tl[i] sits at 76 + 4i, so Tl[0] is at 76 and Tl[18] at 148.
            for (int i = 0; i < Tl.Length; i++)
                Tl[i] = encodedData.ToUInt32(true, Th.Length * 4 + i * 4);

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
            if (StatusCode != ErrorCodes.NoError)
                return base.OnEncode(value);

            // The buffer holds exactly 19 entries per array. Arrays set by the constructor or by
            // OnDecode always have that length.
            Byte[] data = new Byte[(19 * 4) + (19 * 4)];

            // Null arrays, as left by a decoded error reply, cannot be encoded as a payload.
            if (Th == null || Tl == null)
                throw new InvalidOperationException("No data to encode.");

            // Th.
            for (int i = 0; i < Th.Length; i++)
                Th[i].GetBytes(true, data, i * 4);
            // Tl.
            for (int i = 0; i < Tl.Length; i++)
                Tl[i].GetBytes(true, data, Th.Length * 4 + i * 4);

            // Return data.
            return data;
        }

        #endregion Overridden methods
    }
}
