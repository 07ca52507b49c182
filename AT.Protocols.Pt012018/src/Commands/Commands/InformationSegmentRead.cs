/*
 * Models the information segment read command, built either from its command code alone or from
 * encoded bytes handed to CommandBase.
 */
#region using
using AT.Protocols.Pt012018.Commands.Commands.Bases;
#endregion


namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class InformationSegmentRead : CommandBase
    {
        public InformationSegmentRead() : base(CommandCodes.InformationSegmentRead) { }

        /// <summary>
        /// The expected command code is passed together with the bytes.
        /// </summary>
        public InformationSegmentRead(byte[] encodedData) : base(encodedData, CommandCodes.InformationSegmentRead) { }
    }
}
