/*
 * Drives the archives panel. Its two commands ask HeatMeterManager to read either the record count
 * of each archive type or a range of records. The replies arrive through the ReadParameter events
 * of two services, which the constructor subscribes to. The count reply becomes one string with
 * the counts separated by slashes, and the records reply replaces the Records collection on the UI
 * thread. ReadRecords sets the request on the shared ArchiveService before it starts the read.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Model.Controls;
using AT.Protocols.Pt012018.Data;
using AT.Protocols.Pt012018.Enums;
using Elf2.Core.EventArgs;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace At.Application.Elf2Serwis.Panel.Archives
{
    /// <summary>
    /// Reads the archive record counts (HeatMeterManager.ReadArchiveRecordCount) and the records of the
    /// selected archive type from RecordId on (HeatMeterManager.ReadArchives through its ArchiveService).
    /// </summary>
    public class ArchivePanelViewModel : ViewModelBase
    {
        private string _recordCounts;

        public ArchivePanelViewModel()
        {
            HeatMeterManager.Current.ArchiveRecordCountService.ReadParameter += ArchiveRecordCountService_ReadParameter;
            HeatMeterManager.Current.ArchiveService.ReadParameter += ArchiveService_ReadParameter;
            ReadRecordCountCommand = new RelayCommand(() => HeatMeterManager.Current.ReadArchiveRecordCount());
            ReadRecordsCommand = new RelayCommand(ReadRecords);
        }

        public string RefreshName { get; } = LanguageManager.Current.GetString("Refresh");

        public ArchiveRecordTypes[] ArchiveTypes { get; } = (ArchiveRecordTypes[])Enum.GetValues(typeof(ArchiveRecordTypes));

        public ArchiveRecordTypes SelectedArchiveType { get; set; }

        public ushort RecordId { get; set; }

        /// <summary>
        /// Starts at 1, so the first read requests one record.
        /// </summary>
        public byte RecordCount { get; set; } = 1;

        public string RecordCounts { get => _recordCounts; private set { _recordCounts = value; RaisePropertyChanged(); } }

        public ObservableCollection<object> Records { get; } = new ObservableCollection<object>();

        public RelayCommand ReadRecordCountCommand { get; }

        public RelayCommand ReadRecordsCommand { get; }

        private void ReadRecords()
        {
            var service = HeatMeterManager.Current.ArchiveService;
            // The type, the first id and the count are written to the service before ReadArchives
            // starts the read.
            service.ArchiveRecordType = SelectedArchiveType;
            service.RequestedRecordId = RecordId;
            service.RequestedRecordCount = RecordCount;
            HeatMeterManager.Current.ReadArchives();
        }

        private void ArchiveRecordCountService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            // The order in the string is minute / hour / day / month / year, for example "10 / 2 /
            // 0 / 0 / 0".
            if (responseEventArgs is ArchiveRecordCountReadEventArgs e)
                RecordCounts = $"{e.MinuteArchiveRecordCount} / {e.HourArchiveRecordCount} / {e.DayArchiveRecordCount} / {e.MonthArchiveRecordCount} / {e.YearArchiveRecordCount}";
        }

        private void ArchiveService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            if (!(responseEventArgs is ArchiveRecordsReadEventArgs e))
                return;
            // Records is bound to the view, so it is changed inside UiHelpers.Invoke.
            UiHelpers.Invoke(new Action(() =>
            {
                Records.Clear();
                // The first record comes first, followed by the optional ones. A missing optional
                // list counts as empty and null entries are skipped, so Records can end up empty.
                foreach (var record in new[] { e.FirstArchiveRecord }.Concat(e.OptionalArchiveRecords ?? new IArchiveRecord[0]).Where(r => r != null))
                    Records.Add(record);
            }), true);
        }
    }
}
