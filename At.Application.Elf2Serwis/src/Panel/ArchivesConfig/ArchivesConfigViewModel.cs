/*
 * Edits when the meter saves its archives: the minute-archive cycle plus the minute, hour, day and
 * month of the longer archives. It also offers a request to clear the archives. The bound values
 * live in Frame. Device reads fill them, and the day list follows the chosen month. On accept,
 * changed settings are written first and a checked clear is sent after that write succeeds; with
 * no settings to save, only the clear is sent. The read and device-change handlers are added in
 * the constructor and removed in Cleanup.
 */
using At.Application.Elf2Serwis.ViewModels.FramEdit;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using System.ComponentModel;
using Elf2.Core.EventArgs;
using At.Application.Elf2Serwis.Services;
using At.Application.Elf2Serwis.Manager;
using System.Windows;
using At.Application.Elf2Serwis.Languages;
using System;
namespace At.Application.Elf2Serwis.Panel.ArchivesConfig
{
    public class ArchivesConfigViewModel : FrameEditViewModel<ArchivesConfigModel>, IDataErrorInfo
    {
        public override string Name { get; } = Languages.LanguageManager.Current.GetString("Control_ArchiveControl_Header");

        public string Error => Frame?.Error;

        public string this[string columnName] => Frame?[columnName];

        public ArchivesConfigViewModel()
        {
            // Removing the handler before adding it keeps one subscription per handler on this
            // instance, so a read is never applied twice.
            HeatMeterManager.Current.ArchivesConfigService.ReadParameter -= ArchivesConfigService_ReadParameter;
            HeatMeterManager.Current.ArchivesConfigService.ReadParameter += ArchivesConfigService_ReadParameter;
            AvailableMinutes = LoadMinutes();
            AvailableHour = LoadHour();
            AvailableMonth = LoadMonth();
            // AvailableDay is built from the current YearArchiveMonth. When no month is set yet,
            // it offers 31 days.
            AvailableDay = LoadDay();
            HeatMeterManager.Current.DeviceChange -= Current_DeviceChange;
            HeatMeterManager.Current.DeviceChange += Current_DeviceChange;
        }

        private void Current_DeviceChange(HeatMeterManager sender, Models.HeatMeter device)
        {
            // Each setter ignores null for Frame. These assignments therefore raise change
            // notifications, and the controls re-read whatever Frame holds.
            MinuteArchiveCycle = null;
            HourArchiveMinute = null;
            DayArchiveHour = null;
            MonthArchiveDay = null;
            YearArchiveMonth = null;
        }

        /// <summary>
        /// All five setters follow one rule. A changed non-null value is written into Frame, and a
        /// null value never reaches Frame. Either way, a notification makes the binding read
        /// Frame's current value.
        /// </summary>
        public ushort? MinuteArchiveCycle
        {
            get
            {
                return Frame.MinuteArchiveCycle;
            }
            set
            {
                if (value != Frame.MinuteArchiveCycle)
                {
                    if (value != null)
                    {
                        Frame.MinuteArchiveCycle = value;
                    }
                    RaisePropertyChanged(nameof(MinuteArchiveCycle));
                }
            }
        }

        public byte? HourArchiveMinute
        {
            get
            {
                return Frame.HourArchiveMinute;
            }
            set
            {
                if (value != Frame.HourArchiveMinute)
                {
                    if (value != null)
                    {
                        Frame.HourArchiveMinute = value;
                    }

                    RaisePropertyChanged(nameof(HourArchiveMinute));
                }
            }
        }

        public byte? DayArchiveHour
        {
            get
            {
                return Frame.DayArchiveHour;
            }
            set
            {
                if (value != Frame.DayArchiveHour)
                {
                    if (value != null)
                    {
                        Frame.DayArchiveHour = value;
                    }
                    RaisePropertyChanged(nameof(DayArchiveHour));
                }
            }
        }

        public byte? MonthArchiveDay
        {
            get
            {
                return Frame.MonthArchiveDay;
            }
            set
            {
                if (value != Frame.MonthArchiveDay)
                {
                    if (value != null)
                    {
                        Frame.MonthArchiveDay = value;
                    }
                    RaisePropertyChanged(nameof(MonthArchiveDay));
                }
            }
        }

        public byte? YearArchiveMonth
        {
            get
            {
                return Frame.YearArchiveMonth;
            }
            set
            {
                if (value != Frame.YearArchiveMonth)
                {
                    if (value != null)
                    {
                        Frame.YearArchiveMonth = value;
                    }
                    // The day list is rebuilt after Frame takes the new month, so it fits that
                    // month: month 2 gives 28 days and month 4 gives 30.
                    AvailableDay = LoadDay();
                    RaisePropertyChanged(nameof(AvailableDay));
                    RaisePropertyChanged(nameof(YearArchiveMonth));
                }
            }
        }

        /// <summary>
        /// Held only in the view model, not in Frame. It is reset to false just before the clear
        /// request is sent, so each check leads to one clear.
        /// </summary>
        bool _clearArchive;
        public bool ClearArchive
        {
            get
            {
                return _clearArchive;
            }
            set
            {
                if (value != _clearArchive)
                {
                    _clearArchive = value;
                    RaisePropertyChanged(nameof(ClearArchive));
                }
            }
        }



        public byte[] AvailableMinutes { get; }
        public byte[] AvailableHour { get; }
        public byte[] AvailableDay { get; private set; }
        public byte[] AvailableMonth { get; }

        public override ParameterCloneable GetFrame()
        {
            return new ArchivesConfigModel();
        }

        public override void Cleanup()
        {
            HeatMeterManager.Current.ArchivesConfigService.ReadParameter -= ArchivesConfigService_ReadParameter;
            HeatMeterManager.Current.DeviceChange -= Current_DeviceChange;
            base.Cleanup();
        }

        protected override void OnAcceptCommand()
        {
            try
            {
                // Settings are written only when the frame is valid and ShuldArchiveConfigBeSave
                // approves it against FrameTemp. A checked clear then follows from the completion
                // handler.
                if (Frame.IsValid && Frame.ShuldArchiveConfigBeSave((ArchivesConfigModel)FrameTemp))
                {
                    HeatMeterManager.Current.SetArchiveModel(Frame).Completed += ArchivesConfigViewModel_Completed;
                }
                else if (ClearArchive)
                {
                    // When there are no settings to save, a checked ClearArchive sends only the
                    // clear request.
                    ClearArchive = false;
                    HeatMeterManager.Current.ClearArchives(this.Frame).Completed += ArchivesConfigViewModel_Completed1;
                }
            }
            catch (Exception ex)
            {
                // Exceptions raised while the requests are issued are shown as an alert with their
                // message.
                DialogManager.Current.OnShowAlert(ex.Message, LanguageManager.Current.GetString("Exception_ErrorTitle"));
            }

        }

        protected override void OnCancelCommand()
        {
            // Every bound value is refreshed, including the day list, since the month in Frame may
            // differ from what the view shows.
            RaisePropertyChanged(nameof(MinuteArchiveCycle));
            RaisePropertyChanged(nameof(HourArchiveMinute));
            RaisePropertyChanged(nameof(DayArchiveHour));
            RaisePropertyChanged(nameof(MonthArchiveDay));
            RaisePropertyChanged(nameof(YearArchiveMonth));
            AvailableDay = LoadDay();
            RaisePropertyChanged(nameof(AvailableDay));
        }

        #region private Load
        private byte[] LoadMinutes()
        {
            // Holds minutes 0 to 59; each index equals its minute.
            var ret = new byte[60];

            for (byte i = 0; i < 60; i++)
            {
                ret[i] = i;
            }

            return ret;
        }

        private byte[] LoadHour()
        {
            // Holds hours 0 to 23; each index equals its hour.
            var ret = new byte[24];

            for (byte i = 00; i < 24; i++)
            {
                ret[i] = i;
            }

            return ret;
        }

        private byte[] LoadMonth()
        {
            // Holds months 1 to 12; month m is stored at index m - 1.
            var ret = new byte[12];

            for (byte i = 01; i < 13; i++)
            {
                ret[i - 1] = i;
            }

            return ret;
        }

        private byte[] LoadDay()
        {
            // A month outside 1 to 12 gives no day list at all, so the day picker shows no items.
            if (this.YearArchiveMonth > 12 || this.YearArchiveMonth < 1)
            {
                return null;
            }

            // 2018 is not a leap year, so February always offers 28 days. When no month is set, 31
            // days are offered.
            byte maxDay = (this.YearArchiveMonth is null) ? 
                (byte)31 : 
                (byte)DateTime.DaysInMonth(2018, this.YearArchiveMonth.Value);

            var ret = new byte[maxDay];

            // maxDay is at most 31, so the byte counter never overflows. Day d is stored at index
            // d - 1.
            for (byte i = 1; i <= maxDay; i++)
            {
                ret[i - 1] = i;
            }
            return ret;
        }
        #endregion

        private void ArchivesConfigService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            if (responseEventArgs is ArchiveConfigurationReadEventArgs resArgs)
            {
                // YearArchiveMonth is assigned last, and its setter rebuilds AvailableDay for the
                // month just read.
                MinuteArchiveCycle = resArgs.MinuteArchiveCycle;
                HourArchiveMinute = resArgs.HourArchiveMinute;
                DayArchiveHour = resArgs.DayArchiveHour;
                MonthArchiveDay = resArgs.MonthArchiveDay;
                YearArchiveMonth = resArgs.YearArchiveMonth;
            }
        }

        /// <summary>
        /// Runs when the settings write finishes. An error code other than NoError is shown as an
        /// alert with localized text. On success, a pending clear is sent next, so the save and
        /// the clear go out one after the other.
        /// </summary>
        private void ArchivesConfigViewModel_Completed(ResponseEventArgs e)
        {
            if (e.ErrorCode != AT.Protocols.Pt012018.ErrorCodes.NoError)
            {
                DialogManager.Current.OnShowAlert(Languages.LanguageManager.String(e.ErrorCode), LanguageManager.Current.GetString("Exception_ErrorTitle"));
                return;
            }

            if (ClearArchive)
            {
                ClearArchive = false;
                HeatMeterManager.Current.ClearArchives(this.Frame).Completed += ArchivesConfigViewModel_Completed1;
            }
            
        }

        /// <summary>
        /// Handles the end of the clear request and only raises an exception with localized text
        /// when the code is not NoError.
        /// </summary>
        private void ArchivesConfigViewModel_Completed1(ResponseEventArgs e)
        {
            if (e.ErrorCode != AT.Protocols.Pt012018.ErrorCodes.NoError)
            {
                throw new Exception(Languages.LanguageManager.String(e.ErrorCode));
            }
        }
    }
}
