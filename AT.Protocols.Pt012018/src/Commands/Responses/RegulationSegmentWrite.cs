using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    /// <summary>
    /// Segment regulator scriere.
    /// </summary>
    public class RegulationSegmentWrite : ResponseBase 
    {
        #region Constructors

        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="RegulationSegmentWrite"/>.
        /// </summary>
        public RegulationSegmentWrite()
            : base(CommandCodes.RegulationSegmentWrite) { }

        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="RegulationSegmentWrite"/>.
        /// </summary>
        public RegulationSegmentWrite(byte[] data)
            : base(data, CommandCodes.RegulationSegmentWrite) { }

        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="RegulationSegmentWrite"/>.
        /// </summary>
        public RegulationSegmentWrite(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.RegulationSegmentWrite) { }

        #endregion Constructors
    }
}
