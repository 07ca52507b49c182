namespace AT.Protocols.Pt012018.Commands.Responses
{
    /// <summary>
    /// Scriere număr de serie.
    /// </summary>
    public class SerialNumberWrite : ResponseBase
    {
        #region Constructors

        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="SerialNumberWrite"/>.
        /// </summary>
        public SerialNumberWrite() : base(CommandCodes.SerialNumberWrite) { }
        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="SerialNumberWrite"/>.
        /// </summary>
        /// <param name="data">Date codificate binare.</param>
        public SerialNumberWrite(byte[] data) : base(data, CommandCodes.SerialNumberWrite) { }
        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="SerialNumberWrite"/>.
        /// </summary>
        /// <param name="errorCode">Cod de eroare.</param>
        public SerialNumberWrite(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.SerialNumberWrite) { }

        #endregion
    }
}
