/*
 * Converts a 4-byte signal-level reply that holds two one-byte levels and a 16-bit instantaneous
 * flow. Decoding reads fixed offsets and encoding writes the same offsets. Shorter data is
 * accepted only as an error reply recognised by ResponseBase, and then the three values stay
 * unset.
 */
using System;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    #region Obsolete

    /// <summary>
    /// Răspuns la citire nivel-semnal.
    /// </summary>
    [Obsolete]
    public class SignalLevelRead : ResponseBase
    {
        /// <summary>
        /// Nivel semnal 1.
        /// </summary>
        public Byte L1 { get; private set; }
        /// <summary>
        /// Nivel semnal 2.
        /// </summary>
        public Byte L2 { get; private set; }
        /// <summary>
        /// Debit instantaneu [L/h].
        /// </summary>
        public UInt16 Flow { get; private set; }

        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="SignalLevelRead"/>.
        /// </summary>
        public SignalLevelRead() : base(CommandCodes.SignalLevelRead) { }
        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="SignalLevelRead"/>.
        /// </summary>
        /// <param name="encodedData">Date codificate binar.</param>
        public SignalLevelRead(Byte[] encodedData)
            : base(encodedData, CommandCodes.SignalLevelRead) { }
        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="SignalLevelRead"/>.
        /// </summary>
        /// <param name="errorCode">Cod eroare.</param>
        public SignalLevelRead(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.SignalLevelRead) { }
        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="SignalLevelRead"/>.
        /// </summary>
        /// <param name="l1">Nivel semnal 1.</param>
        /// <param name="l2">Nivel semnal 2.</param>
        /// <param name="flow">Debit instantaneu [L/h].</param>
        public SignalLevelRead(Byte l1, Byte l2, UInt16 flow)
            : base(CommandCodes.SignalLevelRead)
        {
            L1 = l1;
            L2 = l2;
            Flow = flow;
            // Encodes after the values are set, since OnEncode reads them.
            EncodeContent();
        }

        #region ObsoleteOverriden methods

        /// <summary>
        /// Decodifică datele dintr-un șir de octeți
        /// reprezentând datele în format binary.
        /// </summary>
        /// <param name="encodedData">Șir de octeți de decodificat.</param>
        protected override object OnDecode(Byte[] encodedData)
        {
            if (encodedData == null)
                throw new ArgumentNullException("encodedData");
            // Four bytes form the full payload, and extra bytes are ignored. A 2-byte error reply
            // always lands here because it is shorter.
            if (encodedData.Length < 4)
            {
                base.OnDecode(encodedData);

                // An error status ends decoding with the values unset. Short data without the
                // error form is rejected below.
                if (StatusCode != ErrorCodes.NoError)
                    return null;

                throw new ArgumentOutOfRangeException("encodedData");
            }

            // Decodificare date.
            L1 = encodedData[0];
            L2 = encodedData[1];
            // Flow takes bytes 2–3, read with the same flag that OnEncode passes to GetBytes.
            Flow = encodedData.ToUInt16(true, 2);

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

            // L1 and L2 fill bytes 0 and 1. Bytes 2–3 start at zero and are overwritten by Flow
            // below.
            byte[] encodedData = new byte[] { L1, L2, 0, 0 };

            Flow.GetBytes(true, encodedData, 2);

            return encodedData;
        }

        #endregion ObsoleteOverriden methods
    }

    #endregion Obsolete
}
