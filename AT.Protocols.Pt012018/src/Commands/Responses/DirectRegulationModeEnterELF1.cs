/*
 * Reply to the direct regulation mode enter command that may carry two UInt16 values, Th and Tl.
 * An empty payload decodes to no values, four or more bytes set both values, and one to three
 * bytes are read as a status reply.
 */
using ReceiveStatusCodes = AT.Protocols.Pt012018.ErrorCodes;
using System;

using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class DirectRegulationModeEnterElf1 : ResponseBase
    {
        #region Properties

        /// <summary>
        /// Th and Tl are both null or both set, because every path assigns them together.
        /// </summary>
        public UInt16? Th { get; private set; }

        public UInt16? Tl { get; private set; }

        #endregion

        #region Constructors

        public DirectRegulationModeEnterElf1()
            : base(CommandCodes.DirectRegulationModeEnter)
        {
        }

        public DirectRegulationModeEnterElf1(Byte[] encodedData)
            : base(encodedData, CommandCodes.DirectRegulationModeEnter)
        {
        }

        public DirectRegulationModeEnterElf1(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.DirectRegulationModeEnter)
        {
        }

        public DirectRegulationModeEnterElf1(UInt16 th, UInt16 tl)
            : base(CommandCodes.DirectRegulationModeEnter)
        {
            Th = th;
            Tl = tl;
            EncodeContent();
        }

        #endregion

        protected override Object OnDecode(Byte[] encodedData)
        {
            if (encodedData == null) throw new ArgumentNullException("encodedData");
            // An empty payload clears both values and returns whatever the base class returns for
            // it.
            if (encodedData.Length == 0)
            {
                Th = null;
                Tl = null;
                return base.OnDecode(encodedData);
            }
            // One to three bytes are too few for the values, so the base class reads a status. An
            // Ok status throws, and an error status clears both values.
            if (encodedData.Length < 4)
            {
                base.OnDecode(encodedData);
                if (StatusCode == ReceiveStatusCodes.Ok) throw new ArgumentOutOfRangeException("encodedData");
                Th = null;
                Tl = null;
                return null;
            }
            // Th is read from bytes 0 to 1 and Tl from bytes 2 to 3. Any bytes beyond the fourth
            // are ignored.
            Th = BitConverterExtension.ToUInt16(encodedData, true, 0);
            Tl = BitConverterExtension.ToUInt16(encodedData, true, 2);
            return null;
        }

        protected override Byte[] OnEncode(Object value)
        {
            if (StatusCode != ReceiveStatusCodes.Ok) return base.OnEncode(value);
            // Missing values encode as an empty payload, which the decoder turns back into null
            // values.
            if (!Th.HasValue || !Tl.HasValue) return ArrayExtensions.Empty;
            var encodedData = new Byte[4];
            BitConverterExtension.GetBytes(Th.Value, true, encodedData, 0);
            BitConverterExtension.GetBytes(Tl.Value, true, encodedData, 2);
            return encodedData;
        }
    }
}
