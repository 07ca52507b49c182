/*
 * Lets the user pick the meter's battery type from a list loaded through BateryReposytory, and
 * keeps that choice in sync with what the device reports. When the device reports a battery, the
 * matching list entry is selected; a battery with no match becomes an unlisted entry, and the user
 * sees an alert. The selected battery is copied into Frame, which accept sends to the device.
 * Cancel rebuilds the selection from Frame. The device-change and read handlers are added in the
 * constructor and removed in Cleanup.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using At.Application.Elf2Serwis.ViewModels.FramEdit;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using Elf2.Core.EventArgs;
using At.Application.Elf2Serwis.Manager;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using At.Application.Elf2Serwis.Panel.BatteryType.DataAccess;

namespace At.Application.Elf2Serwis.Panel.BatteryType
{
    class BatteryTypeViewModel : FrameEditViewModel<BatteryTypeModel>, IDataErrorInfo
    {
        public override string Name { get; } = Languages.LanguageManager.Current.GetString("Control_BatteryType_Header");

        public string Error => Frame?.Error;

        public string this[string columnName] => Frame?[columnName];

        public BatteryTypeViewModel()
        {

            // LoadBaterys returns null when the battery file is missing or unreadable. The empty
            // fallback keeps the list bindable and lets the lookups below run without null checks.
            AvailableBatteryType = (BateryReposytory.LoadBaterys() ?? Enumerable.Empty<BatteryTypeModel>()).ToArray();
            // Removing the handler before adding it means this instance holds one subscription per
            // handler, so a read is never handled twice.
            HeatMeterManager.Current.BatteryTypeService.ReadParameter -= BatteryTypeService_ReadParameter;
            HeatMeterManager.Current.BatteryTypeService.ReadParameter += BatteryTypeService_ReadParameter;
            HeatMeterManager.Current.DeviceChange -= Current_DeviceChange;
            HeatMeterManager.Current.DeviceChange += Current_DeviceChange;
        }

        /// <summary>
        /// A new device clears the selection and the unknown-battery flag. Frame keeps its last
        /// values, because a null selection is never copied into it.
        /// </summary>
        private void Current_DeviceChange(HeatMeterManager sender, Models.HeatMeter device)
        {
            SelectedBattery = null;
            UnknowBatery = false;
        }

        public override ParameterCloneable GetFrame()
        {
            return new BatteryTypeModel();
        }

        public override void Cleanup()
        {
            HeatMeterManager.Current.DeviceChange -= Current_DeviceChange;
            HeatMeterManager.Current.BatteryTypeService.ReadParameter -= BatteryTypeService_ReadParameter;
            base.Cleanup();
        }
        protected override void OnAcceptCommand()
        {

            // Nothing is sent while the frame fails validation. The outcome of a send arrives in
            // BatteryTypeViewModel_Completed.
            if (Frame.IsValid)
            {
                HeatMeterManager.Current.SetBatterytypeModel(Frame).Completed += BatteryTypeViewModel_Completed;
            }
        }

        /// <summary>
        /// Rebuilds the selection from the values now in Frame, sending one change notification at
        /// the end.
        /// </summary>
        protected override void OnCancelCommand()
        {
            if (Frame.BatteryType == null && Frame.BatteryName == null && Frame.LowBatteryVoltageThreshold == null)
            {
                // Writing the field skips the setter, so Frame is not rewritten and UnknowBatery
                // is not recomputed.
                _selectedBattery = null;
            }
            else
            {
                if (Frame.BatteryName == null && Frame.LowBatteryVoltageThreshold != null)
                {
                    // Frame has a threshold but no name, so an unlisted model carrying only that
                    // threshold is shown.
                    var batteryThreshold = Frame.LowBatteryVoltageThreshold;
                    SelectedBattery = null;
                    SelectedBattery = new BatteryTypeModel()
                    {
                        LowBatteryVoltageThreshold = batteryThreshold
                    };
                    // This must follow the setter, which resets the flag to false for any battery
                    // that is not null.
                    UnknowBatery = true;
                }
                else
                {
                    // The lookup is by name. A name absent from the list leaves no selection.
                    _selectedBattery = AvailableBatteryType.Where(battery => battery.BatteryName == Frame.BatteryName)
                        .FirstOrDefault();
                }
                
            }
            RaisePropertyChanged(nameof(SelectedBattery));
        }

        BatteryTypeModel _selectedBattery;
        bool _unknowBatery;
        /// <summary>
        /// Starts true and is set false only after a read that matches no list entry. From then on,
        /// a null selection keeps UnknowBatery on.
        /// </summary>
        bool _batteryFound = true;

        private void BatteryTypeService_ReadParameter(ResponseEventArgs responseEventArgs)
        {

            if (!(responseEventArgs is Elf2.Core.EventArgs.BatteryTypeReadEventArgs resArgs)) return;

            // A reported battery is known only when both its type and its low-voltage threshold
            // match a list entry. The name plays no part.
            if (AvailableBatteryType.Any(b => b.BatteryType == resArgs.BatteryType
                                                                  && b.LowBatteryVoltageThreshold == resArgs.LowBatteryVoltageThreshold))
            {
                SelectedBattery = AvailableBatteryType.Where(battery =>
                        battery.BatteryType == resArgs.BatteryType
                        && battery.LowBatteryVoltageThreshold == resArgs.LowBatteryVoltageThreshold)
                    .FirstOrDefault();
            }
            else
            {
                // The new task returns the read handler at once. Dispatcher.Invoke then runs the
                // selection change and the alert on the UI thread.
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        // Setting null first makes the binding drop its old item before the
                        // unlisted model, which matches no list entry, is selected.
                        SelectedBattery = null;
                        SelectedBattery = new BatteryTypeModel()
                        {
                            LowBatteryVoltageThreshold = resArgs.LowBatteryVoltageThreshold
                        };
                        // The alert text is the localized error message followed by the localized
                        // battery-list name in italics.
                        TextBlock tb = new TextBlock()
                        {
                            FontSize = 28,
                            TextWrapping = TextWrapping.Wrap,
                            Text = Languages.LanguageManager.Current.GetString("Label_BatertTypeError")
                        };
                        tb.Inlines.Add(new Italic(new Run(Languages.LanguageManager.Current.GetString("Batteries")) { FontSize = 28 }));
                        DialogManager.Current.OnShowAlert(
                            tb,
                            Languages.LanguageManager.Current.GetString("Exception_BatteryNotFound"));
                        // These two lines must come after the setter calls above, which would
                        // otherwise leave UnknowBatery false.
                        _batteryFound = false;
                        UnknowBatery = true;

                    }));

                });
            }
        }


        public BatteryTypeModel[] AvailableBatteryType { get; }

        public BatteryTypeModel SelectedBattery
        {
            get
            {
                return _selectedBattery;
            }
            set
            {
                if (value != _selectedBattery)
                {
                    _selectedBattery = value;

                    // After an unmatched read, _batteryFound is false, so choosing null sets the
                    // flag true and choosing any battery sets it false. Before such a read this
                    // line always gives false.
                    UnknowBatery = value == null && _batteryFound == false;
                    
                    // A null selection leaves Frame untouched, so clearing the choice never erases
                    // the values that would be written.
                    if (value != null)
                    {
                        Frame.BatteryName = value?.BatteryName;
                        Frame.BatteryType = value?.BatteryType;
                        Frame.LowBatteryVoltageThreshold = value?.LowBatteryVoltageThreshold;
                        Frame.WorkTimeLimit = value?.WorkTimeLimit;
                    }

                    RaisePropertyChanged(nameof(SelectedBattery));
                }
            }
        }

        public bool UnknowBatery
        {
            get
            {
                return _unknowBatery;
            }
            set
            {
                if (value != _unknowBatery)
                {
                    _unknowBatery = value;
                    RaisePropertyChanged(nameof(UnknowBatery));
                }
            }
        }

        private void BatteryTypeViewModel_Completed(ResponseEventArgs e)
        {
            // Any code other than NoError is raised as an exception carrying the localized error
            // text.
            if (e.ErrorCode != AT.Protocols.Pt012018.ErrorCodes.NoError)
            {
                throw new Exception(Languages.LanguageManager.String(e.ErrorCode));
            }
        }
    }
}
