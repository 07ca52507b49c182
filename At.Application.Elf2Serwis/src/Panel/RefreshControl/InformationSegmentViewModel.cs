/*
 * A view model that shows an information segment read from a device: three groups of date, OK/NOK
 * result and short counters (Wc, Wz, Pp), plus a checksum. Each property reads from or writes to
 * the Frame model and raises a change notification. The constructor subscribes to the service's
 * ReadParameter event and the manager's DeviceChange event. The read handler fills the properties,
 * and a bad checksum, missing data or a device change clears them. Cleanup detaches both handlers,
 * and the firmware version string in application properties decides whether the section is
 * visible.
 */
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.ViewModels.FramEdit;
using Elf2.Core.EventArgs;
using System;
using System.Globalization;
using System.Windows;
using At.Application.Elf2Serwis.Models.FrameEditModels;

namespace At.Application.Elf2Serwis.Panel.RefreshControl
{
    public class InformationSegmentViewModel : FrameViewModel<InformationSegmentModel>
    {
        /// <summary>
        /// Day.month.year with hours and minutes on a 24-hour clock, used by every date getter.
        /// </summary>
        private const string DateTimeDisplayFormat = "dd.MM.yyyy HH:mm";

        public string DateWz
        {
            get
            {
                // A missing date shows as an empty string, so the bound field is blank rather than
                // showing a default date.
                if (Frame.DateWz != null)
                {
                    return Frame.DateWz.Value.ToString(DateTimeDisplayFormat);
                }
                return string.Empty;
            }
            set
            {
                // Parsing uses the current culture. Null or unparsable text clears the stored date
                // instead of throwing.
                if (value != null && DateTime.TryParse(value, out var time)) { Frame.DateWz = time; } else { Frame.DateWz = null; }
                RaisePropertyChanged("DateWz");
            }
        }

        public string ResultWz
        {
            get
            {
                if (Frame.ResultWz != null)
                {
                    return ConvertBoolResult(Frame.ResultWz.Value);
                }

                return string.Empty;
            }
            set
            {
                // Only the exact text "OK" stores true. Any other non-null text, such as "ok" or
                // an empty string, stores false, and null clears the value.
                if (value != null) { Frame.ResultWz = ConvertStringResult(value); } else { Frame.ResultWz = null; }
                RaisePropertyChanged("ResultWz");
            }
        }

        /// <summary>
        /// The short counters pass straight through to Frame with no conversion or range check.
        /// </summary>
        public short? EqiWz
        {
            get
            {
                return Frame.EqiWz;
            }
            set
            {
                Frame.EqiWz = value;
                RaisePropertyChanged("EqiWz");
            }
        }

        public short? EqpWz
        {
            get
            {
                return Frame.EqpWz;
            }
            set
            {
                Frame.EqpWz = value;
                RaisePropertyChanged("EqpWz");
            }
        }

        public short? E01QiWz
        {
            get
            {
                return Frame.E01QiWz;
            }
            set
            {
                Frame.E01QiWz = value;
                RaisePropertyChanged("E01QiWz");
            }
        }

        public string DateWc
        {
            get
            {
                if (Frame.DateWc != null)
                {
                    return Frame.DateWc.Value.ToString(DateTimeDisplayFormat);
                }
                return string.Empty;
            }
            set
            {
                if (value != null && DateTime.TryParse(value, out var time)) { Frame.DateWc = time; } else { Frame.DateWc = null; }
                RaisePropertyChanged("DateWc");
            }
        }

        public string ResultWc
        {
            get
            {
                if (Frame.ResultWc != null)
                {
                    return ConvertBoolResult(Frame.ResultWc.Value);
                }

                return string.Empty;
            }
            // The setter is private, so only the read handler and ZeroAllValues change this
            // result.
            private set
            {
                if (value != null) { Frame.ResultWc = ConvertStringResult(value); } else { Frame.ResultWc = null; }
                RaisePropertyChanged("ResultWc");
            }
        }

        public short? EqiWc
        {
            get
            {
                return Frame.EqiWc;
            }
            set
            {
                Frame.EqiWc = value;
                RaisePropertyChanged("EqiWc");
            }
        }

        public short? EqpWc
        {
            get
            {
                return Frame.EqpWc;
            }
            set
            {
                Frame.EqpWc = value;
                RaisePropertyChanged("EqpWc");
            }
        }

        public short? E01QiWc
        {
            get
            {
                return Frame.E01QiWc;
            }
            set
            {
                Frame.E01QiWc = value;
                RaisePropertyChanged("E01QiWc");
            }
        }

        public string DatePp
        {
            get
            {
                if (Frame.DatePp != null)
                {
                    return Frame.DatePp.Value.ToString(DateTimeDisplayFormat);
                }
                return string.Empty;
            }
            set
            {
                if (value != null && DateTime.TryParse(value, out var time)) { Frame.DatePp = time; } else { Frame.DatePp = null; }
                RaisePropertyChanged("DatePp");
            }
        }


        public string ResultPp
        {
            get
            {
                if (Frame.ResultPp != null)
                {
                    return ConvertBoolResult(Frame.ResultPp.Value);
                }

                return string.Empty;
            }
            set
            {
                if (value != null) { Frame.ResultPp = ConvertStringResult(value); } else { Frame.ResultPp = null; }
                RaisePropertyChanged("ResultPp");
            }
        }

        public ushort? Crc
        {
            get
            {
                return Frame.Crc;
            }
            set
            {
                Frame.Crc = value;
                RaisePropertyChanged("Crc");
            }
        }

        /// <summary>
        /// A localized version marker, looked up once per instance and compared against the
        /// firmware version on each device change.
        /// </summary>
        private readonly string _elf21Version = LanguageManager.Current.GetString("Version_Elf2.1");


        private Visibility _elf21FirmwareVisibility;

        public Visibility Elf21FirmwareVisibility
        {
            get
            {
                return _elf21FirmwareVisibility;
            }
            set
            {
                _elf21FirmwareVisibility = value;
                RaisePropertyChanged("Elf21FirmwareVisibility");
            }
        }

        /// <summary>
        /// Removing before adding leaves exactly one subscription of each handler from this
        /// instance, even if it was already attached.
        /// </summary>
        public InformationSegmentViewModel()
        {
            HeatMeterManager.Current.InformationSegmentService.ReadParameter -= InformationSegmentService_ReadParameter; 
            HeatMeterManager.Current.InformationSegmentService.ReadParameter += InformationSegmentService_ReadParameter;
            HeatMeterManager.Current.DeviceChange -= Current_DeviceChange;
            HeatMeterManager.Current.DeviceChange += Current_DeviceChange;
            _changingDevice = false;
        }

        /// <summary>
        /// Only InformationSegmentReadEventArgs is handled. Any other argument type leaves the
        /// current values untouched.
        /// </summary>
        private void InformationSegmentService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            if (responseEventArgs is InformationSegmentReadEventArgs informationSegmentArg)
            {
                // A checksum failure is recognised only by a FormatException with exactly this
                // message. Other exceptions fall through to the null check below.
                if ((informationSegmentArg.Exception as FormatException) is FormatException e && e.Message == "Invalid Crc.")
                {
                    ZeroAllValues();
                    return;
                }

                // With no segment there is nothing to show, so the previous device's values are
                // cleared instead of being left on screen.
                if (informationSegmentArg.InformationSegment == null)
                {
                    ZeroAllValues();
                    return;
                }

                // The text passed on is the date in the current culture's default format. The
                // DateWc setter parses it back into Frame.DateWc, and the getter then shows it in
                // DateTimeDisplayFormat.
                DateWc = string.Format(informationSegmentArg.InformationSegment.DateWc.ToString(CultureInfo.CurrentCulture), DateTimeDisplayFormat);
                // The bool becomes "OK" or "NOK" here, and the setter turns it back into a bool. A
                // true result is stored as true because the setter matches "OK" exactly.
                ResultWc = ConvertBoolResult(informationSegmentArg.InformationSegment.ResultWc);
                EqiWc = informationSegmentArg.InformationSegment.EqiWc;
                EqpWc = informationSegmentArg.InformationSegment.EqpWc;
                E01QiWc = informationSegmentArg.InformationSegment.E01QiWc;

                DateWz = string.Format(informationSegmentArg.InformationSegment.DateWz.ToString(CultureInfo.CurrentCulture), DateTimeDisplayFormat);
                ResultWz = ConvertBoolResult(informationSegmentArg.InformationSegment.ResultWz);
                EqiWz = informationSegmentArg.InformationSegment.EqiWz;
                EqpWz = informationSegmentArg.InformationSegment.EqpWz;
                E01QiWz = informationSegmentArg.InformationSegment.E01QiWz;

                DatePp = string.Format(informationSegmentArg.InformationSegment.DatePp.ToString(CultureInfo.CurrentCulture), DateTimeDisplayFormat);
                ResultPp = ConvertBoolResult(informationSegmentArg.InformationSegment.ResultPp);
                Crc = informationSegmentArg.InformationSegment.Crc;

            }
        }

        /// <summary>
        /// Maps true to "OK" and false to "NOK", the inverse of ConvertStringResult.
        /// </summary>
        private static string ConvertBoolResult(bool result)
        {
            if (!result)
            {
                return "NOK";
            }
            return "OK";
        }

        /// <summary>
        /// Case-sensitive, exact match. "NOK" and every other text give false.
        /// </summary>
        private static bool ConvertStringResult(string result)
        {
            return result == "OK";
        }

        private bool _changingDevice;

        /// <summary>
        /// Clears the old device's values, then makes sure exactly one ReadParameter subscription
        /// exists before checking the firmware.
        /// </summary>
        void Current_DeviceChange(HeatMeterManager sender, Models.HeatMeter device)
        {
            ZeroAllValues();
            HeatMeterManager.Current.InformationSegmentService.ReadParameter -= InformationSegmentService_ReadParameter;
            HeatMeterManager.Current.InformationSegmentService.ReadParameter += InformationSegmentService_ReadParameter;


            // A missing "FirmwareVersion" key gives null, and ?. turns that into a null string
            // instead of throwing.
            var version = System.Windows.Application.Current.Properties["FirmwareVersion"]?.ToString();
            // A known version without the marker detaches the read handler, so later reads no
            // longer update this view, and hides the section. An empty or missing version, or one
            // containing the marker, keeps it visible and subscribed.
            if (!string.IsNullOrEmpty(version) && !version.Contains(_elf21Version))
            {
                HeatMeterManager.Current.InformationSegmentService.ReadParameter -= InformationSegmentService_ReadParameter;
                Elf21FirmwareVisibility = Visibility.Collapsed;
            }
            else { Elf21FirmwareVisibility = Visibility.Visible; }
        }

        /// <summary>
        /// Goes through the setters, not Frame directly, so every field raises its own change
        /// notification. Each setter treats null as "clear".
        /// </summary>
        private void ZeroAllValues()
        {
            DateWc = null;
            ResultWc = null;
            EqiWc = null;
            EqpWc = null;
            E01QiWc = null;
            DateWz = null;
            ResultWz = null;
            EqiWz = null;
            EqpWz = null;
            E01QiWz = null;
            DatePp = null;
            ResultPp = null;
            Crc = null;
        }
        /// <summary>
        /// Returns a new, empty InformationSegmentModel rather than the current Frame.
        /// </summary>
        public override ParameterCloneable GetFrame()
        {
            return new InformationSegmentModel();
        }

        /// <summary>
        /// Any exception from the refresh is swallowed, so the accept command never fails visibly.
        /// The properties change only through the ReadParameter handler.
        /// </summary>
        protected override void OnAcceptCommand()
        {
            try
            {
                HeatMeterManager.Current.RefreshInformationSegmentService();
            }
            catch (Exception)
            {
                //RefreshInformationSegmentService failed
            }
        }

        /// <summary>
        /// Both handlers are detached before base cleanup so the long-lived manager no longer holds
        /// a reference to this instance through its events.
        /// </summary>
        public override void Cleanup()
        {
            HeatMeterManager.Current.InformationSegmentService.ReadParameter -= InformationSegmentService_ReadParameter;
            HeatMeterManager.Current.DeviceChange -= Current_DeviceChange;
            base.Cleanup();
        }

        /// <summary>
        /// Localized header text, read once when the instance is created.
        /// </summary>
        public override string Name { get; }
            = LanguageManager.Current.GetString("Control_InformationSegment_Header");
    }
}
