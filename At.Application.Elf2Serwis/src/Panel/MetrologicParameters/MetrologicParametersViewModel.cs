/*
 * Backs a WPF form for editing a heat meter's metrological parameters, keeping combo-box indexes
 * and decimal fields in step with a MetrologyParametersModel held in Frame, which stores enums and
 * values in tenths. Device reads arrive as events from HeatMeterManager services:
 * MetrologicService_ReadParameter fills the form, looks for a trunk in AvailableTrunk with the
 * same DN, Qp and Qstart, and snapshots the read values in the *Valid fields. On accept, one write
 * is sent; its completion compares the current values with those snapshots to decide whether a
 * second model write follows. A device change clears the form and rechecks firmware for
 * heat-threshold reading, and Cleanup detaches the handlers the constructor attached.
 */
using At.Application.Elf2Serwis.ViewModels.FramEdit;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using At.Application.Elf2Serwis.Languages;
using System;
using System.Windows;
using At.Application.Elf2Serwis.Manager;
using Elf2.Core.EventArgs;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Enums;
using System.Linq;
using System.ComponentModel;
using System.Globalization;
using At.Application.Elf2Serwis.Models;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Documents;

namespace At.Application.Elf2Serwis.Panel.MetrologicParameters
{
    /// <summary>
    /// Validation messages are not computed here: the IDataErrorInfo members forward to Frame's own
    /// IDataErrorInfo implementation.
    /// </summary>
    public class MetrologicParametersViewModel : FrameEditViewModel<MetrologyParametersModel>, IDataErrorInfo
    {
        #region fields
        /// <summary>
        /// The selected indexes are kept apart from Frame. Each setter casts the byte straight to
        /// its enum, so position N in the matching Available* array stands for enum value N.
        /// </summary>
        private byte? _pulseOutputSelectedIndex;
        private byte? _workModeSelectedIndex;
        private byte? _locationSelectedIndex;
        private byte? _selectedDnIndex;
        private byte? _pulseOutputUnitsSelectedIndex;
        /// <summary>
        /// Dt and the two thresholds hold display values in whole units, while Frame holds tenths.
        /// </summary>
        private double? _dtIntensivity;
        private float? _coolness;
        private float? _heat;
        private Trunk _selectedKorpus;
        private bool _unknowTrunk;
        readonly private string _elf21Version = LanguageManager.Current.GetString("Version_Elf2.1");
        /// <summary>
        /// Starts true and becomes false only in the dispatcher callback for a read with no
        /// matching trunk. Selecting any non-null trunk sets it back to true.
        /// </summary>
        private bool _trunkFound = true;
        /// <summary>
        /// _selectedTrunkName follows the current trunk. _trunkNameValid holds the trunk name
        /// matched at the last read, or empty when none matched.
        /// </summary>
        private string _selectedTrunkName;
        private string _trunkNameValid;
        /// <summary>
        /// Snapshots of the values as last read from the device.
        /// MetrologicParametersViewModel_Completed1 compares them with the current values.
        /// </summary>
        private byte? _workModeValid;
        private byte? _locationSelectedValid;
        private double? _dtValid;
        private float? _coolnessThresholdValid;
        private float? _heatThresholdValid;
        private ushort? _qsValid;
        private ushort? _minimumFlowThreshold;
        private TextDecorationCollection _elf21FirmwareTextDecoration;

        #endregion

        #region public properties

        public override string GridName { get => "MetrologicMain"; }
        public bool UnknownTrunk
        {
            get { return _unknowTrunk; }
            set
            {
                if (value == _unknowTrunk)
                    return;

                _unknowTrunk = value;
                RaisePropertyChanged(nameof(UnknownTrunk));
            }
        }

        /// <summary>
        /// A non-null trunk clears UnknownTrunk and pushes its DN, QStart and Qp into the form
        /// through SetTrunkValues. Setting null leaves _trunkFound unchanged, so UnknownTrunk still
        /// reflects whether the last read failed to match.
        /// </summary>
        public Trunk SelectTrunk
        {
            get { return _selectedKorpus; }
            set
            {
                if (value == _selectedKorpus)
                    return;

                _selectedKorpus = value;
                if (value != null)
                    _trunkFound = true;
                UnknownTrunk = !_trunkFound;
                SetTrunkValues();
                _selectedTrunkName = SelectTrunk?.TrunkName;

                RaisePropertyChanged(nameof(SelectTrunk));
            }
        }

        public byte? PulseOutputUnitsSelectedIndex
        {
            get { return _pulseOutputUnitsSelectedIndex; }
            set
            {
                if (value == _pulseOutputUnitsSelectedIndex) return;
                _pulseOutputUnitsSelectedIndex = value;

                if (value != null)
                {
                    // The index is cast directly to the enum, e.g. index 1 becomes the
                    // PulseOutputUnits member with value 1.
                    Unit = (PulseOutputUnits)value.Value;
                }

                RaisePropertyChanged(nameof(PulseOutputUnitsSelectedIndex));

            }
        }

        /// <summary>
        /// The private setter writes straight into Frame and raises no change notification. Only
        /// PulseOutputUnitsSelectedIndex calls it.
        /// </summary>
        public PulseOutputUnits? Unit
        {
            get => Frame.Unit;
            private set
            {
                if (value == Frame.Unit) return;
                Frame.Unit = value;
            }
        }

        public byte? PulseOutputSelectedIndex
        {
            get { return _pulseOutputSelectedIndex; }
            set
            {
                if (value == _pulseOutputSelectedIndex) return;
                _pulseOutputSelectedIndex = value;

                if (value != null)
                {
                    PulseOutputType = (PulseOutputTypes)value.Value;
                }

                RaisePropertyChanged(nameof(PulseOutputSelectedIndex));
            }
        }

        public byte? SelectedDnIndex
        {
            get { return _selectedDnIndex; }
            set
            {
                if (value == _selectedDnIndex)
                    return;
                _selectedDnIndex = value;

                if (value != null)
                {
                    Dn = (DnValues)value.Value;
                }

                RaisePropertyChanged(nameof(SelectedDnIndex));
            }
        }

        /// <summary>
        /// A null value is ignored, so clearing the DN index leaves Frame.Dn as it was.
        /// Current_DeviceChange clears Frame.Dn directly for that reason.
        /// </summary>
        public DnValues? Dn
        {
            get => Frame.Dn;
            private set
            {
                if (value == Frame.Dn || value == null) return;
                Frame.Dn = value;
                RaisePropertyChanged(nameof(Dn));
            }
        }

        public byte? WorkModeSelectedIndex
        {
            get { return _workModeSelectedIndex; }
            set
            {
                if (value == _workModeSelectedIndex) return;
                _workModeSelectedIndex = value;

                if (value != null)
                {
                    WorkMode = (WorkModes)value.Value;
                }

                RaisePropertyChanged(nameof(WorkModeSelectedIndex));
            }
        }

        public byte? LocationSelectedIndex
        {
            get { return _locationSelectedIndex; }
            set
            {
                if (value == _locationSelectedIndex) return;
                _locationSelectedIndex = value;

                if (value != null)
                {
                    Location = (Locations)value.Value;
                }

                RaisePropertyChanged(nameof(LocationSelectedIndex));
            }
        }

        /// <summary>
        /// Frame keeps tenths in a byte. The value is rounded to one decimal, multiplied by 10 and
        /// truncated, so 1.54 becomes 1.5 and then 15. A null value leaves the frame unchanged.
        /// </summary>
        public double? Dt
        {
            get { return _dtIntensivity; }
            set
            {
                if (value == _dtIntensivity)
                    return;

                _dtIntensivity = value;

                if (Dt != null)
                {
                    Frame.DtInsensitivityThreshold = (byte)(Math.Round((float)Dt.Value, 1) * 10);
                }

                RaisePropertyChanged(nameof(Dt));
            }
        }

        /// <summary>
        /// Stored in Frame as truncated tenths, e.g. 4.56 gives 45. Clearing to null leaves the
        /// frame value in place.
        /// </summary>
        public float? CoolnessThreshold
        {
            get { return _coolness; }
            set
            {
                if (value == _coolness)
                    return;
                _coolness = value;

                if (_coolness != null)
                {
                    Frame.CoolnessThreshold = (ushort)(_coolness.Value * 10);
                }
                RaisePropertyChanged(nameof(CoolnessThreshold));

            }
        }

        /// <summary>
        /// Unlike the other thresholds, this setter only updates the local backing value and
        /// notifies. It does not write to Frame.
        /// </summary>
        public float? HeatThreshold
        {
            get { return _heat; }
            set
            {
                if (value == _heat)
                    return;
                _heat = value;

                RaisePropertyChanged(nameof(HeatThreshold));


            }
        }

        /// <summary>
        /// Setting Qp also forces Qs to Qp + 1, which is the lowest value QsMin allows (Qp 25 gives
        /// Qs 26). It then refreshes the bounds that depend on Qp. Null is ignored.
        /// </summary>
        public ushort? Qp
        {
            get => Frame.Qp;
            set
            {
                if (value == Frame.Qp || value == null) return;
                Frame.Qp = value;
                value = (ushort?)(value + 1);
                Qs = value;
                RaisePropertyChanged(nameof(Qp));
                RaisePropertyChanged(nameof(QsMin));
                RaisePropertyChanged(nameof(QsMax));
                RaisePropertyChanged(nameof(MinimumFlowThresholdMax));
            }
        }

        public ushort? Qs
        {
            get => Frame.Qs;
            set
            {
                if (value == Frame.Qs || value == null) return;
                Frame.Qs = value;
                RaisePropertyChanged(nameof(Qs));
            }
        }

        /// <summary>
        /// Bounds for Qs derived from Qp. With Qp 25, QsMin is 26 and QsMax is 50. While Qp is
        /// unset, QsMax is unbounded and QsMin is null.
        /// </summary>
        public int QsMax => Qp == null ? int.MaxValue : (Qp.Value * 2);

        public int? QsMin => Qp != null ? (int?)Qp.Value + 1 : null;

        /// <summary>
        /// The private setter also copies the value into MinimumFlowThreshold, so choosing a trunk
        /// resets the threshold to that trunk's start flow.
        /// </summary>
        public ushort? QStart
        {
            get => Frame.QStart;
            private set
            {
                if (value == Frame.QStart || value == null) return;
                Frame.QStart = value;
                MinimumFlowThreshold = value;
                RaisePropertyChanged(nameof(QStart));
            }
        }

        /// <summary>
        /// One tenth of Qp, e.g. 2.5 for Qp 25, or 0.1 while Qp is unset.
        /// </summary>
        public double MinimumFlowThresholdMax => (Qp ?? 1) * 0.1;

        public ushort? MinimumFlowThreshold
        {
            get => Frame.MinimumFlowThreshold;
            set
            {
                if (value == Frame.MinimumFlowThreshold || value == null) return;
                Frame.MinimumFlowThreshold = value;
                RaisePropertyChanged(nameof(MinimumFlowThreshold));
            }
        }

        /// <summary>
        /// Set to strikethrough when the connected firmware lacks the localized 2.1 version marker,
        /// and to null otherwise.
        /// </summary>
        public TextDecorationCollection Elf21FirmwareTextDecoration
        {
            get => _elf21FirmwareTextDecoration;
            set
            {
                _elf21FirmwareTextDecoration = value;
                RaisePropertyChanged(nameof(Elf21FirmwareTextDecoration));
            }
        }

        /// <summary>
        /// Private enum wrappers written only by the index setters. Each ignores null and raises
        /// its own change notification.
        /// </summary>
        private PulseOutputTypes? PulseOutputType
        {
            get => Frame.PulseOutputType;
            set
            {
                if (value == Frame.PulseOutputType || value == null) return;
                Frame.PulseOutputType = value;
                RaisePropertyChanged(nameof(PulseOutputType));
            }
        }
        private WorkModes? WorkMode
        {
            get => Frame.WorkMode;
            set
            {
                if (value == Frame.WorkMode || value == null) return;
                Frame.WorkMode = value;
                RaisePropertyChanged(nameof(WorkMode));
            }
        }

        private Locations? Location
        {
            get => Frame.Location;
            set
            {
                if (value == Frame.Location || value == null) return;
                Frame.Location = value;
                RaisePropertyChanged(nameof(Location));
            }
        }
        public uint[] AvailableRates { get; } = new uint[]
        {
            300,
            600,
            1200,
            2400,
            4800,
            9600
        };

        /// <summary>
        /// The cast in WorkModeSelectedIndex relies on this order following the numeric values of
        /// WorkModes.
        /// </summary>
        public string[] AvailableWorkMode { get; } = new string[] {
            LanguageManager.Current.GetString("HeatMeater"),
            LanguageManager.Current.GetString("Heat_Cold_Meater"),
            LanguageManager.Current.GetString("ColdMeater"),
        };

        public string[] AvailableLocalization { get; } = new string[]
{
            LanguageManager.Current.GetString("Return"),
            LanguageManager.Current.GetString("Supply")
};

        /// <summary>
        /// Index 0 is DN15 and index 1 is DN20, the same mapping SetTrunkValues uses.
        /// </summary>
        public string[] AvailableDN { get; } = new string[]{        LanguageManager.Current.GetString("Label_DN15"),
            LanguageManager.Current.GetString("Label_DN20")
};

        public string[] AvailableUnits { get; } = new string[]
        {
            LanguageManager.Current.GetString("Unit_GJ"),
            LanguageManager.Current.GetString("Unit_MWh"),
            LanguageManager.Current.GetString("Unit_Gcal")
        };

        #endregion

        #region Behaviors

        /// <summary>
        /// Loaded once in the constructor and searched whenever a trunk must be matched from DN, Qp
        /// and Qstart.
        /// </summary>
        public Trunk[] AvailableTrunk { get; }

        #endregion

        public string Error => ((IDataErrorInfo)Frame).Error;

        public string this[string columnName] => ((IDataErrorInfo)Frame)[columnName];
        public override string Name { get; } = LanguageManager.Current.GetString("Control_MetrologicParameters_Header");

        #region Methods

        /// <summary>
        /// Each handler is removed before it is added, so this instance is subscribed at most once
        /// per event. Cleanup removes the same three handlers.
        /// </summary>
        public MetrologicParametersViewModel()
        {
            HeatMeterManager.Current.MetrologicService.ReadParameter -= MetrologicService_ReadParameter;
            HeatMeterManager.Current.MetrologicService.ReadParameter += MetrologicService_ReadParameter;

            AvailableTrunk = HeatMeterManager.GetAvailableTrunk();

            HeatMeterManager.Current.DeviceChange -= Current_DeviceChange;
            HeatMeterManager.Current.DeviceChange += Current_DeviceChange;

            HeatMeterManager.Current.ReadHeatThresholdService.ReadParameter -= ReadHeatThresholdService_ReadParameter;
            HeatMeterManager.Current.ReadHeatThresholdService.ReadParameter += ReadHeatThresholdService_ReadParameter;
        }

        /// <summary>
        /// Returns a new, empty model.
        /// </summary>
        public override ParameterCloneable GetFrame()
        {
            return new MetrologyParametersModel();
        }

        /// <summary>
        /// Maps DN 15 to index 0 and DN 20 to index 1. Any other DN gives 3, which has no entry in
        /// AvailableDN. QStart runs before Qp: QStart also sets MinimumFlowThreshold, and Qp then
        /// sets Qs to Qp + 1.
        /// </summary>
        private void SetTrunkValues()
        {
            if (SelectTrunk == null) return;
            SelectedDnIndex = SelectTrunk.Dn == 15 ? (byte)0 : SelectTrunk.Dn == 20 ? (byte)1 : (byte)3;
            QStart = SelectTrunk.Qstart;
            Qp = SelectTrunk.Qp;
        }

        /// <summary>
        /// Nothing is sent while Frame.IsValid is false. The catch covers only starting the
        /// request. Errors reported in the completion handlers are thrown later, outside this try.
        /// </summary>
        protected override void OnAcceptCommand()
        {
            try
            {
                if (Frame.IsValid)
                {
                    HeatMeterManager.Current
                    .SetMetrologicSerwiceService(Frame)
                    .Completed += MetrologicParametersViewModel_Completed1;
                }
            }
            catch (Exception ex)
            {
                DialogManager.Current.OnShowAlert(ex.Message, LanguageManager.Current.GetString("Exception_ErrorTitle"));
            }
        }

        /// <summary>
        /// Rebuilds the form from Frame. A trunk is reselected only if DN, QStart and Qp are set
        /// and a trunk matches them. Then each index is set from its frame enum, or cleared when
        /// that enum is null.
        /// </summary>
        protected override void OnCancelCommand()
        {
            if (Frame.Dn != default &&
                   Frame.QStart != default &&
                   Frame.Qp != default &&
                   AvailableTrunk.Any(trunk => trunk.Dn == (Frame.Dn == DnValues.Fifteen ? 15 : Frame.Dn == DnValues.Twenty ? 20 : 100) &&
                                       trunk.Qp == Frame.Qp &&
                                       trunk.Qstart == Frame.QStart))
            {
                SelectTrunk = AvailableTrunk.First(trunk => trunk.Dn == (Frame.Dn == DnValues.Fifteen ? 15 : Frame.Dn == DnValues.Twenty ? 20 : 69) &&
                                                            trunk.Qp == Frame.Qp &&
                                                            trunk.Qstart == Frame.QStart);
            }
            else
            {
                SelectTrunk = null;
            }

            if (Frame.Dn != null)
            {
                SelectedDnIndex = (byte)Frame.Dn;
            }
            else
            {
                SelectedDnIndex = null;
            }

            if (Frame.Unit != null)
            {
                PulseOutputUnitsSelectedIndex = (byte)Frame.Unit;
            }
            else
            {
                PulseOutputUnitsSelectedIndex = null;
            }

            if (Frame.WorkMode != null)
            {
                WorkModeSelectedIndex = (byte)Frame.WorkMode;
            }
            else
            {
                WorkModeSelectedIndex = null;
            }

            if (Frame.Location != null)
            {
                LocationSelectedIndex = (byte)Frame.Location;
            }
            else
            {
                LocationSelectedIndex = null;
            }

            // These properties read Frame directly or derive from it, so they are refreshed by
            // notification instead of being set.
            RaisePropertyChanged(nameof(QStart));
            RaisePropertyChanged(nameof(Qp));
            RaisePropertyChanged(nameof(QsMin));
            RaisePropertyChanged(nameof(QsMax));
            RaisePropertyChanged(nameof(MinimumFlowThresholdMax));
            RaisePropertyChanged(nameof(Qs));
            RaisePropertyChanged(nameof(CoolnessThreshold));
            RaisePropertyChanged(nameof(HeatThreshold));
            RaisePropertyChanged(nameof(MinimumFlowThreshold));

            // Dt is cleared only when the frame holds zero. Otherwise Dt keeps its current display
            // value.
            if (Frame.DtInsensitivityThreshold == 0)
            {
                Dt = null;
            }

            RaisePropertyChanged(nameof(Dt));
            RaisePropertyChanged(nameof(Location));
            RaisePropertyChanged(nameof(WorkMode));
            RaisePropertyChanged(nameof(Dn));
            RaisePropertyChanged(nameof(PulseOutputUnitsSelectedIndex));
            RaisePropertyChanged(nameof(PulseOutputType));

            // Both displayed thresholds are cleared only when the frame has no coolness threshold.
            if (Frame.CoolnessThreshold == null)
            {
                CoolnessThreshold = null;
                HeatThreshold = null;
            }

            RaisePropertyChanged(nameof(CoolnessThreshold));
            RaisePropertyChanged(nameof(HeatThreshold));
            // Only pulse output types below 6 get an index; higher or missing types leave the
            // selector empty.
            if (Frame.PulseOutputType != null && (int)Frame.PulseOutputType < 6)
            {
                PulseOutputSelectedIndex = (byte)Frame.PulseOutputType;
            }
            else
            {
                PulseOutputSelectedIndex = null;
            }

            RaisePropertyChanged(nameof(PulseOutputSelectedIndex));
        }

        /// <summary>
        /// Runs after the first write completes. If any value differs from its snapshot from the
        /// last read, the whole Frame is also written through SetMetrologiclaModel. Otherwise the
        /// error code of the first write is checked, and a non-OK code is thrown as an exception
        /// carrying its localized text.
        /// </summary>
        private void MetrologicParametersViewModel_Completed1(ResponseEventArgs e)
        {
            if (_trunkNameValid != _selectedTrunkName ||
                _workModeValid != WorkModeSelectedIndex ||
                _locationSelectedValid != LocationSelectedIndex ||
                _dtValid != Dt ||
                _coolnessThresholdValid != CoolnessThreshold ||
                _qsValid != Qs ||
                _minimumFlowThreshold != MinimumFlowThreshold)
            {
                HeatMeterManager.Current
                            .SetMetrologiclaModel(Frame)
                            .Completed += MetrologicParametersViewModel_Completed;
            }
            else
            {
                if (e.ErrorCode != ErrorCodes.OK)
                {
                    throw new Exception(LanguageManager.String(e.ErrorCode));
                }
            }
        }

        /// <summary>
        /// Completion of the second write. A non-OK error code is thrown as an exception with its
        /// localized message.
        /// </summary>
        private void MetrologicParametersViewModel_Completed(ResponseEventArgs e)
        {
            if (e.ErrorCode != ErrorCodes.OK)
            {
                throw new Exception(LanguageManager.String(e.ErrorCode));
            }
        }

        /// <summary>
        /// The firmware check runs first so the heat-threshold subscription matches the new device
        /// before the form is emptied. Qp, Qs, QStart and MinimumFlowThreshold are nulled on Frame
        /// directly because their setters ignore null, so their notifications are raised by hand.
        /// </summary>
        private void Current_DeviceChange(HeatMeterManager sender, HeatMeter device)
        {
            RemoveReadingHeatThresholdIfOlderFirmware();
            // clear all form
            SelectTrunk = null;
            Frame.Dn = null;
            RaisePropertyChanged(nameof(Dn));
            SelectedDnIndex = null;
            WorkModeSelectedIndex = null;
            LocationSelectedIndex = null;
            Dt = null;
            CoolnessThreshold = null;
            HeatThreshold = null;
            Frame.Qp = null;
            Frame.Qs = null;
            Frame.QStart = null;
            Frame.MinimumFlowThreshold = null;
            RaisePropertyChanged(nameof(Qp));
            RaisePropertyChanged(nameof(Qs));
            RaisePropertyChanged(nameof(QsMin));
            RaisePropertyChanged(nameof(QsMax));
            RaisePropertyChanged(nameof(QStart));
            RaisePropertyChanged(nameof(MinimumFlowThreshold));
            RaisePropertyChanged(nameof(MinimumFlowThresholdMax));
            PulseOutputUnitsSelectedIndex = null;
            PulseOutputSelectedIndex = null;

        }

        /// <summary>
        /// Detaching then reattaching first undoes any earlier detach without adding a duplicate.
        /// When the firmware string is known and lacks the 2.1 marker, the handler is detached, the
        /// label is struck through, and the heat threshold and its snapshot are cleared. A missing
        /// or empty version keeps the subscription.
        /// </summary>
        private void RemoveReadingHeatThresholdIfOlderFirmware()
        {
            HeatMeterManager.Current.ReadHeatThresholdService.ReadParameter -= ReadHeatThresholdService_ReadParameter;
            HeatMeterManager.Current.ReadHeatThresholdService.ReadParameter += ReadHeatThresholdService_ReadParameter;

            var firmwareVersion = System.Windows.Application.Current.Properties["FirmwareVersion"]?.ToString();
            if (!string.IsNullOrEmpty(firmwareVersion) &&
                 !firmwareVersion.Contains(_elf21Version))
            {
                HeatMeterManager.Current.ReadHeatThresholdService.ReadParameter -= ReadHeatThresholdService_ReadParameter;

                Elf21FirmwareTextDecoration = TextDecorations.Strikethrough;
                _heat = null;
                _heatThresholdValid = null;
                HeatThreshold = null;
            }
            else
            {
                Elf21FirmwareTextDecoration = null;
            }
      }
        /// <summary>
        /// Removes the three subscriptions made in the constructor before the base cleanup, so the
        /// long-lived manager no longer calls into this instance.
        /// </summary>
        public override void Cleanup()
        {
            HeatMeterManager.Current.MetrologicService.ReadParameter -= MetrologicService_ReadParameter;
            HeatMeterManager.Current.ReadHeatThresholdService.ReadParameter -= ReadHeatThresholdService_ReadParameter;
            HeatMeterManager.Current.DeviceChange -= Current_DeviceChange;
            base.Cleanup();
        }

        /// <summary>
        /// Ignores any event args that are not a heat-threshold read. Raw values are tenths and
        /// anything above 1000 is shown as 100, so 455 gives 45.5 and 1200 gives 100.
        /// </summary>
        private void ReadHeatThresholdService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            if (!(responseEventArgs is MinThresholdTemperatureReadEventArgs response))
                return;

            float heatThreshold;
            if (response.HeatThreshold > 1000)
            {
                heatThreshold = 100;
            }
            else
            {
                heatThreshold = (float)response.HeatThreshold / 10;
            }

            HeatThreshold = heatThreshold;
            _heat = heatThreshold;
        }

        /// <summary>
        /// Ignores other event args. A trunk is matched by DN (Fifteen as 15, Twenty as 20,
        /// otherwise 69), Qp and Qstart. With no match, the alert is built on the UI thread through
        /// a task. UnknownTrunk is set inside that callback, after SelectTrunk has already been
        /// cleared.
        /// </summary>
        private void MetrologicService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            if (!(responseEventArgs is MetrologicParametersReadEventArgs response))
                return;

            if (AvailableTrunk.Any(trunk => trunk.Dn == (response.Dn == DnValues.Fifteen ? 15 : response.Dn == DnValues.Twenty ? 20 : 69)
                                                                          && trunk.Qp == response.Qp
                                                                          && trunk.Qstart == response.QStart))
            {
                SelectTrunk = AvailableTrunk.First(trunk => trunk.Dn == (response.Dn == DnValues.Fifteen ? 15 : response.Dn == DnValues.Twenty ? 20 : 69)
                                                                          && trunk.Qp == response.Qp
                                                                          && trunk.Qstart == response.QStart);
                _trunkNameValid = SelectTrunk.TrunkName;
            }
            else
            {
                _trunkNameValid = string.Empty;
                SelectTrunk = null;
                Task.Factory.StartNew(() =>
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(() =>
                    {
                        TextBlock textLine = new TextBlock { FontSize = 28, TextWrapping = TextWrapping.Wrap,
                            Text = LanguageManager.Current.GetString("TrunkNotFound")
                        };

                        Run run = new Run(LanguageManager.Current.GetString("Korpusy")) { FontSize = 28 };
                        textLine.Inlines.Add(new Italic(run));

                        DialogManager.Current.OnShowAlert(textLine,
                                                          LanguageManager.Current.GetString("TrunkNotFoud_Exception_ErrorTitle"));
                        _trunkFound = false;
                        UnknownTrunk = true;
                    });
                });
            }

            // Frame.Dn takes any non-null DN from the device, but the DN selector is set only for
            // DN15 and DN20.
            Dn = response.Dn;
            if (response.Dn == DnValues.Fifteen || response.Dn == DnValues.Twenty)
            {
                SelectedDnIndex = (byte)response.Dn;
            }

            // Work modes outside the HeatMeter to CoolnessMeter range leave both the index and its
            // snapshot unchanged.
            if (response.WorkMode >= WorkModes.HeatMeter && response.WorkMode <= WorkModes.CoolnessMeter)
            {
                WorkModeSelectedIndex = (byte)response.WorkMode;
                _workModeValid = WorkModeSelectedIndex;
            }

            if (response.Location == Locations.Return || response.Location == Locations.Supply)
            {
                LocationSelectedIndex = (byte)response.Location;
                _locationSelectedValid = LocationSelectedIndex;
            }

            // The raw value is tenths. Parsing its integer text gives the same number, so 15
            // becomes 1.5. A zero value clears Dt.
            if (response.DtInsensitivityThreshold > 0)
            {
                Dt = float.Parse(response.DtInsensitivityThreshold.ToString(), NumberStyles.Any, CultureInfo.CurrentCulture) / 10;
            }
            else
            {
                Dt = null;
            }

            _dtValid = Dt;

            // Raw tenths: 42 becomes 4.2, and anything above 1000 is shown as 100.
            CoolnessThreshold = response.CoolnessThreshold > 1000 ? 100 : (float)response.CoolnessThreshold / 10;
            _coolnessThresholdValid = CoolnessThreshold;
            // Qp is set first because its setter forces Qs to Qp + 1. Qs is then corrected from
            // the device, kept if above Qp and otherwise raised to Qp + 1. For example, Qp 25 with
            // Qs 20 gives 26.
            Qp = response.Qp;
            Qs = response.Qs <= response.Qp ? (ushort)(response.Qp + 1) : response.Qs;
            _qsValid = Qs;

            // QStart must come before MinimumFlowThreshold because the QStart setter overwrites
            // the threshold with the start flow. The device value is then applied over it.
            QStart = response.QStart;
            MinimumFlowThreshold = response.MinimumFlowThreshold;
            _minimumFlowThreshold = MinimumFlowThreshold;

            // The unit index is taken from the raw enum value without a range check.
            PulseOutputUnitsSelectedIndex = (byte)response.Unit;

            // Pulse output types of 6 or more leave the previous selection in place.
            if ((int)response.PulseOutputType < 6)
            {
                PulseOutputSelectedIndex = (byte)response.PulseOutputType;
            }
        }

        #endregion
    }
}
