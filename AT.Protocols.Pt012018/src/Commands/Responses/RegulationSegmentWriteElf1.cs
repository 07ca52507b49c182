namespace AT.Protocols.Pt012018.Commands.Responses
{
    /// <summary>
    /// Răspuns la scrierea unui segment din regulatorul de temperatură ELF1.
    /// </summary>
    public class RegulationSegmentWriteElf1 : ResponseBase 
    {
        #region Constructors

        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="RegulationSegmentWriteElf1"/>.
        /// </summary>
        public RegulationSegmentWriteElf1()
            : base(CommandCodes.RegulationSegmentWriteElf1) { }

        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="RegulationSegmentWriteElf1"/>.
        /// </summary>
        public RegulationSegmentWriteElf1(byte[] encodedData)
            : base(encodedData, CommandCodes.RegulationSegmentWriteElf1) { }

        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="RegulationSegmentWriteElf1"/>.
        /// </summary>
        public RegulationSegmentWriteElf1(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.RegulationSegmentWriteElf1) { }

        #endregion Constructors
    }
}
