/*
 * Reads a window of archive records of one type in two device round trips: first the record
 * counts, then the records themselves. OnReadDevice asks for the counts. The count handler picks
 * the count for ArchiveRecordType and calls ReadSelectedArchiveRecords, which trims the request to
 * the records that exist. The records handler then passes the result to OnReadParameter. Set
 * ArchiveRecordType, RequestedRecordId and RequestedRecordCount before the read starts.
 */
using AT.Protocols.Pt012018.Enums;

using Elf2.Core;
using Elf2.Core.EventArgs;


using At.Application.Elf2Serwis.Manager;

namespace At.Application.Elf2Serwis.Services
{
    public class ArchiveService : BaseService
    {
        public AT.Protocols.Pt012018.Enums.ArchiveRecordTypes ArchiveRecordType { get; set; }
        public ushort RequestedRecordId { get; set; }
        public byte RequestedRecordCount { get; set; } = 1;

        public ArchiveService(ElfController elfController) : base(elfController)
        {
        }

        protected override void OnReadDevice()
        {
            ElfController.ArchiveRecordCountRead -= ElfController_ArchiveRecordCountRead;
            ElfController.ArchiveRecordCountRead += ElfController_ArchiveRecordCountRead;
            ElfController.ReadArchiveRecordCount();
        }

        private void ElfController_ArchiveRecordCountRead(object sender, ArchiveRecordCountReadEventArgs e)
        {
            ElfController.ArchiveRecordCountRead -= ElfController_ArchiveRecordCountRead;
            // An archive type outside these five cases starts no record read, so no records event
            // follows.
            switch (ArchiveRecordType)
            {
                case ArchiveRecordTypes.MinuteArchive:
                    ReadSelectedArchiveRecords(e.MinuteArchiveRecordCount);
                    break;

                case ArchiveRecordTypes.HourArchive:
                    ReadSelectedArchiveRecords(e.HourArchiveRecordCount);
                    break;

                case ArchiveRecordTypes.DayArchive:
                    ReadSelectedArchiveRecords(e.DayArchiveRecordCount);
                    break;

                case ArchiveRecordTypes.MonthArchive:
                    ReadSelectedArchiveRecords(e.MonthArchiveRecordCount);
                    break;

                case ArchiveRecordTypes.YearArchive:
                    ReadSelectedArchiveRecords(e.YearArchiveRecordCount);
                    break;
            }
        }

        private void ReadSelectedArchiveRecords(int archiveRecordCount)
        {
            ElfController.SelectedArchiveRecordsRead -= ElfController_SelectedArchiveRecordsRead;
            ElfController.SelectedArchiveRecordsRead += ElfController_SelectedArchiveRecordsRead;

            // Blocks the thread that raised the count event for the configured sending interval
            // before the next frame is sent.
            System.Threading.Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
            // The sum is computed as int, so it cannot wrap. Example: with 100 records, id 95 and
            // count 10 the sum is 105 > 100, so only 5 records are requested. The byte cast fits
            // because the trimmed count is below RequestedRecordCount.
            if (RequestedRecordId + RequestedRecordCount > archiveRecordCount)
            {
                var count = archiveRecordCount - RequestedRecordId;
                // When the id is at or past the end, count is zero or negative and the untrimmed
                // request below is sent.
                if (count > 0)
                {
                    ElfController.ReadSelectedArchiveRecords(ArchiveRecordType, RequestedRecordId, (byte)count);
                    return;
                }
            }

            ElfController.ReadSelectedArchiveRecords(ArchiveRecordType, RequestedRecordId, RequestedRecordCount);
        }

        private void ElfController_SelectedArchiveRecordsRead(object sender, ArchiveRecordsReadEventArgs e)
        {
            ElfController.SelectedArchiveRecordsRead -= ElfController_SelectedArchiveRecordsRead;
            OnReadParameter(e);
        }
    }
}
