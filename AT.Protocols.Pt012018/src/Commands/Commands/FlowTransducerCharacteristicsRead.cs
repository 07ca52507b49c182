/*
 * Builds a one-byte payload that selects which characteristics set to read. The byte constructor
 * stores the number and encodes it. OnDecode reads the first byte, throws on null or empty input
 * and ignores anything after it.
 */
using AT.Protocols.Pt012018.Commands.Commands.Bases;
using System;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class FlowTransducerCharacteristicsRead : CommandBase
    {
        #region constructors

        public FlowTransducerCharacteristicsRead()
            : base(CommandCodes.FlowTransducerCharacteristicsRead)
        {
        }

        public FlowTransducerCharacteristicsRead(byte[] data)
            : base(data, CommandCodes.FlowTransducerCharacteristicsRead)
        {
        }

        public FlowTransducerCharacteristicsRead(byte characteristicsNumber)
            : base(CommandCodes.FlowTransducerCharacteristicsRead)
        {
            CharacteristicsNumber = characteristicsNumber;

            EncodeContent();
        }
        #endregion

        #region properties

        public byte CharacteristicsNumber { get; private set; }

        #endregion

        #region methods

        protected override object OnDecode(byte[] dataBytes)
        {
            if (dataBytes == null)
            {
                throw new ArgumentNullException("dataBytes");
            }
            if (dataBytes.Length < 1)
            {
                throw new ArgumentOutOfRangeException("dataBytes");
            }

            CharacteristicsNumber = dataBytes[0];

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // The payload is exactly the one byte that OnDecode reads.
            return new byte[] { CharacteristicsNumber };
        }

        #endregion
    }
}
