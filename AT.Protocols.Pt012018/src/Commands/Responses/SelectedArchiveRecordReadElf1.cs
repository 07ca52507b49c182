using System;
using AT.Protocols.Pt012018.Data;
using AT.Protocols.Pt012018.Commands.Responses.Bases;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    /// <summary>
    /// Răspunsul la citirea unor înregistrări selectate ELF1.
    /// </summary>
    [Obsolete]
    public class SelectedArchiveRecordReadElf1 : ArchiveRecordReadElf1Base
    {
        #region Constructors

        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="SelectedArchiveRecordReadElf1"/>.
        /// </summary>
        public SelectedArchiveRecordReadElf1() : base(CommandCodes.SelectedArchiveRecordReadElf1) { }
        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="SelectedArchiveRecordReadElf1"/>.
        /// </summary>
        /// <param name="archiveRecord">Înregistrare din arhivă</param>
        public SelectedArchiveRecordReadElf1(IElf1ArchiveRecord archiveRecord)
            : base(archiveRecord, CommandCodes.SelectedArchiveRecordReadElf1) { }
        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="SelectedArchiveRecordReadElf1"/>.
        /// </summary>
        /// <param name="statusCode">Stare contor.</param>
        public SelectedArchiveRecordReadElf1(ErrorCodes statusCode)
            : base(statusCode, CommandCodes.SelectedArchiveRecordReadElf1) { }
        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="SelectedArchiveRecordReadElf1"/>.
        /// </summary>
        /// <param name="encodedData">Date codificate binar.</param>
        public SelectedArchiveRecordReadElf1(Byte[] encodedData)
            : base(encodedData, CommandCodes.SelectedArchiveRecordReadElf1) { }
        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="SelectedArchiveRecordReadElf1"/>.
        /// </summary>
        /// <param name="recordCount">Număr înregistrări.</param>
        /// <param name="lastRecordId">Index ultima înregistrare.</param>
        public SelectedArchiveRecordReadElf1(UInt16 recordCount, UInt32 lastRecordId)
            : base(recordCount, lastRecordId, CommandCodes.SelectedArchiveRecordReadElf1) { }

        #endregion
    }
}
