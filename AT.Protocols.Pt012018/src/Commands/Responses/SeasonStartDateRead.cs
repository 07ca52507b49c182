/*
 * Converts a 6-byte season-start reply. Bytes 0–3 hold a count of seconds since midnight UTC on 1
 * January 2000. Byte 4 holds a time-zone value kept as a raw number, and byte 5 holds a summertime
 * flag. Decoding adds the seconds to that epoch and encoding subtracts the same epoch, so both
 * sides depend on the one constant. Short data is accepted only as an error reply recognised by
 * ResponseBase.
 */
using System;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    /// <summary>
    /// Răspuns la citirea datei de start sezon.
    /// </summary>
    public class SeasonStartDateRead : ResponseBase
    {
        /// <summary>
        /// Data început sezon.
        /// </summary>
        public DateTime Date { get; private set; }
        /// <summary>
        /// Timezone.
        /// </summary>
        public byte TimeZone { get; private set; }
        /// <summary>
        /// Sezon de vară este suportat.
        /// </summary>
        public bool IsSummertimeSupported { get; private set; }

        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="SeasonStartDateRead"/>.
        /// </summary>
        public SeasonStartDateRead() : base(CommandCodes.SeasonStartDateRead) { }
        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="SeasonStartDateRead"/>.
        /// </summary>
        /// <param name="data">Date binare codificate.</param>
        public SeasonStartDateRead(Byte[] data) : base(data, CommandCodes.SeasonStartDateRead) { }
        /// <summary>
        /// Inițializează o nouă instanță a clasei <see cref="SeasonStartDateRead"/>.
        /// </summary>
        /// <param name="errorCode">Cod eroare.</param>
        public SeasonStartDateRead(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.SeasonStartDateRead) { }
        /// <summary>
        /// Inițializează o nouă instanță a clasei <see cref="SeasonStartDateRead"/>.
        /// </summary>
        /// <param name="date">Data început sezon.</param>
        /// <param name="timeZone">Timezone.</param>
        /// <param name="isSummertimeSupported">Se poate programa sezon de vară.</param>
        public SeasonStartDateRead(DateTime date, Byte timeZone, bool isSummertimeSupported)
            : base(CommandCodes.SeasonStartDateRead)
        {
            Date = date;
            TimeZone = timeZone;
            IsSummertimeSupported = isSummertimeSupported;
            // Encodes once all three values are set, since OnEncode reads them.
            EncodeContent();
        }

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
            // Six bytes form the full payload, and extra bytes are ignored. Shorter data is tried
            // as an error reply and otherwise rejected.
            if (encodedData.Length < 6)
            {
                base.OnDecode(encodedData);

                if (StatusCode != ErrorCodes.NoError)
                    return null;

                throw new ArgumentOutOfRangeException("encodedData");
            }

            // Date.
            UInt32 seconds = encodedData.ToUInt32(true, 0);
            // For example, 86,400 seconds gives 2 January 2000, 00:00 UTC. The result always has
            // DateTimeKind.Utc, and the largest UInt32 count reaches early 2136.
            Date = (new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc)).AddSeconds(seconds);

            // Timezone.
            TimeZone = encodedData[4];

            // IsSummertimeSupported.
            IsSummertimeSupported = encodedData[5] > 0;

            // Terminare.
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

            // The date is written as whole seconds since the 2000 epoch. DateTime subtraction
            // ignores Kind, so a local Date is counted as if it were UTC. Fractions of a second
            // are dropped. New arrays are zero-filled, so byte 5 stays 0 unless summertime is
            // supported.
            byte[] encodedData = new byte[6];

            ((UInt32)(Date - (new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc))).TotalSeconds).GetBytes(true, encodedData, 0);
            // The time zone is copied as a raw byte, with no conversion.
            encodedData[4] = TimeZone;
            // Decoding treats any non-zero byte as true, but encoding always writes 1.
            if (IsSummertimeSupported)
                encodedData[5] = 1;

            return encodedData;
        }

        #endregion
    }
}
