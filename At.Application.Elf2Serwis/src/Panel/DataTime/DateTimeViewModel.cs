/*
 * Lets the user view and change the heat meter's date, time, time zone and automatic
 * daylight-saving flag, keeping the edited values in the DateTimeModel frame. A read response from
 * the date-time service fills the fields. The device sends its zone in quarter hours, and that
 * offset is added to the device time for display. The zone list comes from an XML file, or from
 * the system zones when the file can't be used. Accept sends the frame to the meter, and its
 * completion updates the display manager's device UTC and time shift. Cancel restores the zone
 * that was remembered before editing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using At.Application.Elf2Serwis.Services;
using At.Application.Elf2Serwis.ViewModels.FramEdit;
using AT.Protocols.Pt012018;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Panel.DataTime
{
    internal class DateTimeViewModel : FrameEditViewModel<DateTimeModel>
    {
        /// <summary>
        /// True while the PC clock is to be used; it disables zone selection and makes
        /// SetSystemTime copy the PC time into the frame.
        /// </summary>
        private bool _saveSystemTime;
        /// <summary>
        /// Backing field for SelectedZone. The read handler assigns it directly, so the setter's
        /// frame write and snapshot logic are bypassed.
        /// </summary>
        private MyZone _selectedZone;
        /// <summary>
        /// The zone that cancel returns to. It is set from each read and each accept, or copied by
        /// SetOldZone on the first change after a reset.
        /// </summary>
        private MyZone _oldZone;
        private bool _unknowZone;
        private DateTime _timeD;

        public override string Name { get; } = LanguageManager.Current.GetString("Header_DataTime");

        public DateTimeViewModel()
        {
            // Zones are loaded before any read can arrive, because the read handler looks the
            // reported offset up in Available.
            Available = LoadZone();
            // Removing each handler before adding it keeps this instance subscribed at most once
            // to the shared managers; Cleanup removes all three.
            DateTimeDisplayManager.Current.ReadTimeFormatChanged -= OnReadTimeFormatChanged;
            DateTimeDisplayManager.Current.ReadTimeFormatChanged += OnReadTimeFormatChanged;
            HeatMeterManager.Current.DateTimeService.ReadParameter -= DateTimeService_ReadParameter1;
            HeatMeterManager.Current.DateTimeService.ReadParameter += DateTimeService_ReadParameter1;
            HeatMeterManager.Current.DeviceChange -= Current_DeviceChange;
            HeatMeterManager.Current.DeviceChange += Current_DeviceChange;
        }

        /// <summary>
        /// When true, the next SelectedZone change first copies the current zone into _oldZone.
        /// Reads and snapshots set it false, and ResetZone sets it back to true. _zoneFound records
        /// whether the last read offset matched a listed zone.
        /// </summary>
        private bool _isFirstzone = true;
        private bool _zoneFound = true;

        /// <summary>
        /// A new device clears the shown date, time and daylight-saving flag until that device's
        /// own read arrives.
        /// </summary>
        void Current_DeviceChange(HeatMeterManager sender, HeatMeter device)
        {
            Frame.Date = null;
            Frame.Time = null;
            RaisePropertyChanged(() => Date);
            RaisePropertyChanged(() => Time);
            AutomaticTimeShiftOn = false;
        }


        /// <summary>
        /// Only the display format changed, so Date and Time are re-announced for the bindings to
        /// render again; the frame is not touched.
        /// </summary>
        private void OnReadTimeFormatChanged(object sender, ReadTimeFormatEventArgs e)
        {
            RaisePropertyChanged(() => Time);
            RaisePropertyChanged(() => Date);
        }

        private bool _automaticTimeShiftFromResponse;

        private void DateTimeService_ReadParameter1(ResponseEventArgs responseEventArgs)
        {
            var response = responseEventArgs as DateTimeReadEventArgs;
            if (response == null)
            {
                return;
            }

            // The zone arrives in quarter hours: a value of 4 gives 60 minutes, and -20 gives -300
            // minutes, that is -05:00.
            int timeZoneInMinutes;
            var timeZoneInQuartersOfAnHour = response.TimeZone;
            var zonetimespan = TimeSpan.FromMinutes(timeZoneInQuartersOfAnHour * 15);
            // The offset must equal a listed zone's UtcTime exactly, and the first match wins when
            // several zones share an offset.
            if (Available.Any(z => z.UtcTime == zonetimespan))
            {
                // Assigning the field skips the setter, so Frame.TimeZone is not rewritten and no
                // snapshot is taken; _oldZone gets the same zone so cancel returns to the read
                // value.
                _selectedZone = Available.First(z => z.UtcTime == zonetimespan);
                _oldZone = Available.First(z => z.UtcTime == zonetimespan);
                _isFirstzone = false;
                RaisePropertyChanged(() => SelectedZone);
                _zoneFound = true;
                UnknowZone = false;
                timeZoneInMinutes = (response.TimeZone) * 15;
            }
            else
            {
                // The setter writes 0 to Frame.TimeZone. Because _zoneFound may still be true
                // here, the setter can leave UnknowZone false, so it is set explicitly below.
                SelectedZone = null;
                // The alert runs on a separate task that invokes the UI dispatcher, so this
                // handler continues without waiting for the dialog.
                Task.Factory.StartNew(() => System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    DialogManager.Current.OnShowAlert(LanguageManager.Current.GetString("Error_Zonne_Message"), LanguageManager.Current.GetString("Label_ZonneError"));
                }));
                _zoneFound = false;
                UnknowZone = true;
                // With no zone known, the device time is shown without any offset.
                timeZoneInMinutes = 0;
            }

            var whenHeatMeter = response.DateTime;
            // Example: a device time of 10:30:45 with zone value 4 is shown as 11:30, because the
            // TimeSpan below drops the seconds.
            var heatMeterTime = whenHeatMeter.AddMinutes(timeZoneInMinutes);
            Date = heatMeterTime.Date;
            Time = new TimeSpan(heatMeterTime.Hour, heatMeterTime.Minute, 0);
            // The flag is assigned and the response value is then stored as the last read one.
            AutomaticTimeShiftOn = response.SavingTime;
            _automaticTimeShiftFromResponse = AutomaticTimeShiftOn;
        }

        /// <summary>
        /// The value lives in the frame. A null is never written there; it only raises the
        /// notification, so bindings re-read the current Frame.Date. Time behaves the same way.
        /// </summary>
        public DateTime? Date
        {
            get => Frame.Date;

            set
            {
                if (value == Frame.Date)
                {
                    return;
                }

                if (value != null)
                {
                    Frame.Date = value;
                }

                RaisePropertyChanged(() => Date);
            }
        }

        public TimeSpan? Time
        {
            get => Frame.Time;

            set
            {
                if (value == Frame.Time)
                {
                    return;
                }

                if (value != null)
                {
                    Frame.Time = value;
                }

                RaisePropertyChanged(() => Time);
            }
        }


        /// <summary>
        /// The first change since a reset snapshots the previous zone. The offset is then stored in
        /// quarter hours: UtcTime 05:30 is 330 minutes, which gives 22, and null stores 0.
        /// </summary>
        public MyZone SelectedZone
        {
            get => _selectedZone;

            set
            {
                if (value == _selectedZone)
                {
                    return;
                }

                SetOldZone();

                _selectedZone = value;
                if (value != null)
                {
                    Frame.TimeZone = (sbyte)((int)_selectedZone.UtcTime.TotalMinutes / 15);
                }
                else
                {
                    Frame.TimeZone = 0;
                }

                // UnknowZone stays set only while no zone is selected and the last read matched
                // none.
                UnknowZone = (value == null && _zoneFound == false);
                RaisePropertyChanged(() => SelectedZone);
            }
        }

        public bool UnknowZone
        {
            get => _unknowZone;
            set
            {
                if (value == _unknowZone)
                {
                    return;
                }

                _unknowZone = value;
                RaisePropertyChanged(() => UnknowZone);
            }
        }

        public bool AutomaticTimeShiftOn
        {
            get => Frame.AutomaticTimeShiftOn;
            set
            {
                if (value == Frame.AutomaticTimeShiftOn)
                {
                    return;
                }
                // The frame takes each new value, including one equal to the last read one.
                // Die Standartsommerzeit wird nie von dem Benutzer konfiguriert.
                Frame.AutomaticTimeShiftOn = value;
                RaisePropertyChanged(() => AutomaticTimeShiftOn);

            }
        }

        /// <summary>
        /// Zone choice is disabled while the PC clock is used, since SetSystemTime picks the zone
        /// itself; the SaveSystemTime setter announces this property on every change.
        /// </summary>
        public bool IsTimeZoneSelectionEnabled
        {
            get { return !this._saveSystemTime; }
        }

        public bool SaveSystemTime
        {
            get => _saveSystemTime;

            set
            {
                if (value == _saveSystemTime)
                {
                    return;
                }

                _saveSystemTime = value;
                RaisePropertyChanged(() => SaveSystemTime);
                RaisePropertyChanged(() => IsTimeZoneSelectionEnabled);
                // Turning the option on copies the PC time and zone into the frame at once;
                // turning it off leaves the frame as it is.
                SetSystemTime();
            }
        }

        /// <summary>
        /// Sorted by UtcTime when loaded; SetSystemTime may append the PC's zone at the end.
        /// </summary>
        public ObservableCollection<MyZone> Available { get; private set; }

        private void SetOldZone()
        {
            if (_isFirstzone == false)
            {
                return;
            }

            if (_selectedZone != null)
            {
                _oldZone = new MyZone { DisplayingName = _selectedZone.DisplayingName, UtcTime = _selectedZone.UtcTime, Show = _selectedZone.Show };
            }
            else
            {
                _oldZone = null;
            }

            _isFirstzone = false;
        }

        /// <summary>
        /// Supplies a new, empty DateTimeModel on each call.
        /// </summary>
        public override ParameterCloneable GetFrame()
        {
            return new DateTimeModel();
        }

        /// <summary>
        /// The managers are shared through Current, so the handlers are removed here; otherwise
        /// they would keep this instance reachable and still reacting to reads.
        /// </summary>
        public override void Cleanup()
        {
            DateTimeDisplayManager.Current.ReadTimeFormatChanged -= OnReadTimeFormatChanged;
            HeatMeterManager.Current.DateTimeService.ReadParameter -= DateTimeService_ReadParameter1;
            HeatMeterManager.Current.DeviceChange -= Current_DeviceChange;
            base.Cleanup();
        }

        /// <summary>
        /// Turns off the PC-clock option and restores the remembered zone, then re-announces every
        /// bound field so the view shows the frame's current values.
        /// </summary>
        protected override void OnCancelCommand()
        {
            SaveSystemTime = false;
            ResetZone();
            RaisePropertyChanged(() => SaveSystemTime);
            RaisePropertyChanged(() => AutomaticTimeShiftOn);
            RaisePropertyChanged(() => Time);
            RaisePropertyChanged(() => Date);
            RaisePropertyChanged(() => SelectedZone);
        }

        protected override void OnAcceptCommand()
        {
            try
            {
                // The accepted zone becomes the one a later cancel returns to, even when nothing
                // is sent.
                _oldZone = _selectedZone != null ? new MyZone { DisplayingName = _selectedZone.DisplayingName, UtcTime = _selectedZone.UtcTime, Show = _selectedZone.Show } : null;

                // The frame is sent only when ShuldDataTimeBeSave against FrameTemp returns true.
                // Any exception in this block is shown as an alert rather than propagated.
                if (Frame.ShuldDataTimeBeSave((DateTimeModel)FrameTemp) == false)
                {
                    return;
                }
                SaveDateTime();
                // Clearing the option re-enables zone selection through the setter's
                // notifications.
                SaveSystemTime = false;

            }
            catch (Exception ex)
            {
                DialogManager.Current.OnShowAlert(ex.Message, LanguageManager.Current.GetString("Exception_ErrorTitle"));
            }
        }

        private void ResetZone()
        {
            // The zone is matched by DisplayingName, so a snapshot that isn't in Available gives
            // null. _isFirstzone is set afterwards so the next user change takes a fresh snapshot.
            SelectedZone = _oldZone != null ? Available.FirstOrDefault(p => p.DisplayingName == _oldZone.DisplayingName) : null;
            _isFirstzone = true;
        }


        private void SetSystemTime()
        {
            if (SaveSystemTime == false)
            {
                return;
            }

            // BaseUtcOffset excludes daylight saving, so a PC at UTC+01:00 gives 01:00 and zone
            // value 4 all year.
            var localHeatMeterTime = DateTime.Now;
            Frame.Date = localHeatMeterTime;
            Frame.Time = new TimeSpan(localHeatMeterTime.Hour, localHeatMeterTime.Minute, 0);
            var localZone = new MyZone { DisplayingName = TimeZoneInfo.Local.DisplayName, UtcTime = TimeZoneInfo.Local.BaseUtcOffset };

            // A listed zone must match both offset and name; otherwise the PC's zone is added to
            // Available so it can be selected.
            if (Available.Any(z => z.UtcTime == localZone.UtcTime && z.DisplayingName == localZone.DisplayingName))
            {
                SelectedZone = Available.First(zone => zone.UtcTime == localZone.UtcTime && zone.DisplayingName == localZone.DisplayingName);
            }

            else
            {
                Available.Add(localZone);
                SelectedZone = localZone;
            }

            RaisePropertyChanged(() => Date);
            RaisePropertyChanged(() => Time);
            RaisePropertyChanged(() => SelectedZone);
        }



        /// <summary>
        /// Called when the set operation completes. Any error code other than NoError becomes an
        /// exception carrying the localized message.
        /// </summary>
        void DateTimeViewModel_Completed(ResponseEventArgs e)
        {
            if (e.ErrorCode != ErrorCodes.NoError)
            {
                throw new Exception(LanguageManager.String(e.ErrorCode));
            }
            var zone = new TimeSpan(0, Frame.TimeZone * 15, 0);

            if (Date == null || Time == null)
            {
                return;
            }

            // Turns the entered local time back into device UTC: 11:30 with zone value 4 gives
            // 10:30 on the chosen day. Rebuilding the DateTime drops fractions of a second.
            var deviceUtc = new DateTime(Date.Value.Year, Date.Value.Month, Date.Value.Day) + Time - zone;
            DateTimeDisplayManager.Current.DeviceUTC = new DateTime(deviceUtc.Value.Year, deviceUtc.Value.Month, deviceUtc.Value.Day, deviceUtc.Value.Hour, deviceUtc.Value.Minute, deviceUtc.Value.Second);
            // The display manager also gets the zone offset itself, for example 01:00 for value 4.
            DateTimeDisplayManager.Current.TimeShift = new TimeSpan(0, (Frame.TimeZone * 15), 0);
        }

        /// <summary>
        /// When the PC clock is used, the time is refreshed with seconds just before sending. The
        /// result arrives through the Completed event of the object the manager returns.
        /// </summary>
        private void SaveDateTime()
        {

            if (SaveSystemTime)
            {
                Frame.Time = new TimeSpan(DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            }


            HeatMeterManager.Current.SetDateTimeModel(Frame).Completed += DateTimeViewModel_Completed;

        }
        /// <summary>
        /// Each Zone element gives a Region, a UTC offset and a Show attribute. A missing or
        /// unparsable Files\Utc.xml gives null, which makes LoadZone fall back to the system zones.
        /// </summary>
        private static IEnumerable<MyZone> FilterAvailableZones()
        {
            var filePath = $"{ApplicationManager.Current.ApplicatioContentPath}{@"\"}Files{@"\"}{"Utc.xml"}";
            if (System.IO.File.Exists(filePath) == false)
            {
                return null;
            }

            System.Xml.Linq.XDocument xFileData;
            try
            {
                xFileData = XDocument.Load(filePath);

            }
            catch (Exception)
            {

                xFileData = null;
            }
            if (xFileData == null)
            {
                return null;
            }

            // The Select is deferred, so the UTC and Show conversions run only when LoadZone
            // enumerates the result. A missing Region gives an empty name, and UTC is read as an
            // XML duration such as PT1H.
            return xFileData.Element("Zones")?.Elements("Zone").Select(x => new MyZone()
            {
                DisplayingName = x.Element("Region") != null ? x.Element("Region")?.Value : string.Empty,
                UtcTime = (TimeSpan)x.Element("UTC"),
                Show = (bool)x.Attribute("Show"),
            });
        }

        /// <summary>
        /// Load system zone.
        /// </summary>
        /// <returns>Collection of MyZone objects.</returns>
        private static ObservableCollection<MyZone> LoadZone()
        {
            // System zones use their base offset, without daylight saving, and leave Show at its
            // default.
            var zone = FilterAvailableZones();
            return zone != null ? new ObservableCollection<MyZone>(zone.OrderBy(x => x.UtcTime)) : new ObservableCollection<MyZone>(TimeZoneInfo.GetSystemTimeZones().Select(systemZone => new MyZone
            {
                DisplayingName = systemZone.DisplayName,
                UtcTime = systemZone.BaseUtcOffset
            }).ToList().OrderBy(x => x.UtcTime));
        }
    }
}
