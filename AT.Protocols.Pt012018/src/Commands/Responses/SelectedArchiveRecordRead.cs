using AT.Protocols.Pt012018.Data;
using AT.Protocols.Pt012018.Commands.Responses.Bases;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    /// <summary>
    /// Răspunsul la citirea unor înregistrări selectate.
    /// </summary>
    public class SelectedArchiveRecordRead : ArchiveRecordReadBase
    {
        #region Constructors

        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="SelectedArchiveRecordRead"/>.
        /// </summary>
        public SelectedArchiveRecordRead() : base(9, CommandCodes.SelectedArchiveRecordRead) { }
        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="SelectedArchiveRecordRead"/>.
        /// </summary>
        /// <param name="data">Date codificate binare.</param>
        public SelectedArchiveRecordRead(byte[] data) : base(data, 9, CommandCodes.SelectedArchiveRecordRead) { }
        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="SelectedArchiveRecordRead"/>.
        /// </summary>
        public SelectedArchiveRecordRead(ErrorCodes errorCode)
            : base(errorCode, 9, CommandCodes.SelectedArchiveRecordRead) { }
        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="SelectedArchiveRecordRead"/>.
        /// </summary>
        /// <param name="latestRecord">Ultima înregistrare</param>
        /// <param name="optionalRecords">Înregistrări opționale.</param>
        public SelectedArchiveRecordRead(
            ShortArchiveRecord latestRecord,
            ShortArchiveRecord[] optionalRecords)
            : base(latestRecord, optionalRecords, 9, CommandCodes.SelectedArchiveRecordRead) { }
        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="SelectedArchiveRecordRead"/>.
        /// </summary>
        /// <param name="latestRecord">Ultima înregistrare</param>
        /// <param name="optionalRecords">Înregistrări opționale.</param>
        public SelectedArchiveRecordRead(
            LongArchiveRecord latestRecord,
            LongArchiveRecord[] optionalRecords)
            : base(latestRecord, optionalRecords, 9, CommandCodes.SelectedArchiveRecordRead) { }

        #endregion
    }
}
