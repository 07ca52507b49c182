/*
 * Carries one volume reading as a separate 4-byte integer part and 2-byte fraction part. It
 * decodes them from and encodes them into a 6-byte payload. The two parts stay raw numbers and are
 * never combined into one value. Error handling follows ResponseBase: short data is accepted only
 * when it is a recognised error reply, and then both parts stay unset.
 */
using System;
using AT.Utils.Conversions;
using AT.Protocols.Pt012018.Commands.Responses.Bases;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    /// <summary>
    /// Registru citire ELF1.
    /// </summary>
    [Obsolete]
    public class RegisterReadElf1 : ResponseBase
    {
        #region ElfProperties

        /// <summary>
        /// Volum (integer).
        /// </summary>
        public UInt32 VolumeIntegerPart { get; private set; }
        /// <summary>
        /// Volum (fracțiuni).
        /// </summary>
        public UInt16 VolumeFractionPart { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="RegisterReadElf1"/>.
        /// </summary>
        public RegisterReadElf1() : base(CommandCodes.RegisterReadElf1) { }
        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="RegisterReadElf1"/>.
        /// </summary>
        /// <param name="encodedData">Date codificate binare.</param>
        public RegisterReadElf1(byte[] encodedData) : base(encodedData, CommandCodes.RegisterReadElf1) { }
        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="RegisterReadElf1"/>.
        /// </summary>
        public RegisterReadElf1(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.RegisterReadElf1) { }
        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="RegisterReadElf1"/>.
        /// </summary>
        /// <param name="volumeIntegerPart">Volum (integer).</param>
        /// <param name="volumeFractionPart">Volum (fracțiuni).</param>
        public RegisterReadElf1(UInt32 volumeIntegerPart, UInt16 volumeFractionPart)
            : base(CommandCodes.RegisterReadElf1)
        {
            VolumeIntegerPart = volumeIntegerPart;
            VolumeFractionPart = volumeFractionPart;
            // Encodes after both parts are set, since OnEncode reads them.
            EncodeContent();
        }

        #endregion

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
            // Six bytes is the full payload, and extra bytes are ignored. A shorter array is
            // passed to ResponseBase as a possible error reply.
            if (encodedData.Length < 6)
            {
                base.OnDecode(encodedData);

                // An error status means an error reply, so decoding ends with the volume unset.
                // Short data without the error form is rejected below.
                if (StatusCode != ErrorCodes.NoError)
                    return null;

                throw new ArgumentOutOfRangeException("encodedData");
            }

            // Decodificare date.
            VolumeIntegerPart = encodedData.ToUInt32(true, 0);
            // The fraction part is taken as read, with no upper-bound check, so any UInt16 value
            // is accepted.
            VolumeFractionPart = encodedData.ToUInt16(true, 4);
            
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

            // The integer part goes at bytes 0–3 and the fraction at 4–5, the same offsets
            // OnDecode reads.
            Byte[] data = new Byte[6];

            VolumeIntegerPart.GetBytes(true, data, 0);
            VolumeFractionPart.GetBytes(true, data, 4);

            // Return data.
            return data;
        }

        #endregion
    }
}
