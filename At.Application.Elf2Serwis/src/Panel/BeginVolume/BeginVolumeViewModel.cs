/*
 * Edits the starting volumes of four impulse inputs and writes them to the connected heat meter.
 * Each decimal value the user enters is scaled by its input's PowerOfTen into an integer and
 * stored in Frame. Accept sends Frame through HeatMeterManager.SetBeginVolumeModel, and its
 * completion shows a result and clears the reset flags. The _isSaved field and the
 * "BeginVolumeWritten" and "NewReadDeviceForBeginVolumes" application properties together decide
 * which entries a device change clears. A state change on an impulse input replaces that input's
 * entered value.
 */
using At.Application.Elf2Serwis.Enums;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using At.Application.Elf2Serwis.ViewModels;
using At.Application.Elf2Serwis.ViewModels.FramEdit;
using Elf2.Core.EventArgs;
using GalaSoft.MvvmLight.Command;
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;

namespace At.Application.Elf2Serwis.Panel.BeginVolume
{
    internal class BeginVolumeViewModel : FrameEditViewModel<BeginVolumeModel>, IDataErrorInfo
    {

        /// <summary>
        ///     Constructor
        /// </summary>
        public BeginVolumeViewModel()
        {
            // Removing the handler before adding it keeps this instance subscribed at most once to
            // the shared manager's DeviceChange event.
            HeatMeterManager.Current.DeviceChange -= Current_DeviceChange;
            HeatMeterManager.Current.DeviceChange += Current_DeviceChange;

            ViewModelLocator.Current.EntryImpulsUnitViewModel.PropertyChanged -= EntryImpulseUnitViewModel_PropertyChanged;
            ViewModelLocator.Current.EntryImpulsUnitViewModel.PropertyChanged += EntryImpulseUnitViewModel_PropertyChanged;
            _isSaved = true;
            
            // Starting with false means the first device change can only clear the decimal
            // entries, not the frame volumes and reset flags.
            System.Windows.Application.Current.Properties["BeginVolumeWritten"] = false;
        }

        /// <summary>
        /// Gives 0 for an active input only after a successful write has set _spread; in every
        /// other case it gives null, which clears the entry.
        /// </summary>
        private double? GetValue(State state)
        {
            if (state == State.Activ && _spread)
                return 0;
            return null;
        }

        /// <summary>
        /// Each of the four ImpulsX property names maps to the matching volume; other property
        /// names and senders not implementing IEntryImpulsInfoViewModel are ignored.
        /// </summary>
        private void EntryImpulseUnitViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is not IEntryImpulsInfoViewModel inputImpulsInfo)
                return;
            switch (e.PropertyName)
            {
                case nameof(IEntryImpulsInfoViewModel.ImpulsOne):
                    VolumeOneWithComa = GetValue(inputImpulsInfo.ImpulsOne.State);
                    break;
                case nameof(IEntryImpulsInfoViewModel.ImpulsTwo):
                    VolumeTwoWithComa = GetValue(inputImpulsInfo.ImpulsTwo.State);
                    break;
                case nameof(IEntryImpulsInfoViewModel.ImpulsThree):
                    VolumeThreeWithComa = GetValue(inputImpulsInfo.ImpulsThree.State);
                    break;
                case nameof(IEntryImpulsInfoViewModel.ImpulsFour):
                    VolumeFourWithComa = GetValue(inputImpulsInfo.ImpulsFour.State);
                    break;
            }
        }

        private void Current_DeviceChange(HeatMeterManager sender, HeatMeter device)
        {
            // A missing key casts to null and counts as a new device, so the first device change
            // always clears the decimal entries.
            bool newDevice = (bool?)System.Windows.Application.Current.Properties["NewReadDeviceForBeginVolumes"] ?? true;
            bool? wasWritten = (bool?)System.Windows.Application.Current.Properties["BeginVolumeWritten"];
            if (newDevice)
            {
                // Setting these to null passes null down to VolumeOne..VolumeFour, whose setters
                // then only raise notifications and leave the Frame values unchanged.
                VolumeOneWithComa = null;
                VolumeTwoWithComa = null;
                VolumeThreeWithComa = null;
                VolumeFourWithComa = null;
                System.Windows.Application.Current.Properties["NewReadDeviceForBeginVolumes"] = false;
            }
            // The frame volumes and reset flags are cleared only when "BeginVolumeWritten" holds
            // true and nothing has been edited since the last save, cancel or reset.
            if (!wasWritten.HasValue)
                return;
            if (!_isSaved)
                return;
            if (!wasWritten.Value)
                return;

            VolumeOne = null;
            VolumeTwo = null;
            VolumeThree = null;
            VolumeFour = null;
            // Each of these setters acts only if the value changes. A changed ResetAll runs Reset,
            // and the other two flags set the property to false, so the key is forced back to
            // false on the next line.
            ResetAll = false;
            ResetVolume = false;
            ResetWorkTiem = false;
            System.Windows.Application.Current.Properties["BeginVolumeWritten"] = false;
        }

        public double? VolumeOneWithComa
        {
            get => _volumeOneWithComa;
            // There is no equality check, so every assignment re-derives the frame value and
            // raises a notification. For example, 12.5 on an input with PowerOfTen.MinusOne gives
            // 125.
            set
            {
                _volumeOneWithComa = value;
                VolumeOne = GetUint(value, 1);
                RaisePropertyChanged();
            }
        }
        public double? VolumeTwoWithComa
        {
            get => _volumeTwoWithComa;
            set
            {
                _volumeTwoWithComa = value;
                VolumeTwo = GetUint(value, 2);
                RaisePropertyChanged();
            }
        }
        public double? VolumeThreeWithComa
        {
            get => _volumeThreeWithComa;
            set
            {
                _volumeThreeWithComa = value;
                VolumeThree = GetUint(value, 3);
                RaisePropertyChanged();
            }
        }
        public double? VolumeFourWithComa
        {
            get => _volumeFourWithComa;
            set
            {
                _volumeFourWithComa = value;
                VolumeFour = GetUint(value, 4);
                RaisePropertyChanged();
            }
        }

        public uint? VolumeOne
        {
            get => Frame.VolumeOne;
            // Null leaves Frame untouched and only raises a notification. A new non-null value
            // marks the page unsaved and stores the value in the frame.
            private set
            {
                if (value == Frame.VolumeOne)
                    return;
                if (value is not null)
                {
                    _isSaved = false;
                    System.Windows.Application.Current.Properties["BeginVolumeWritten"] = false;
                    Frame.VolumeOne = value.Value;
                }

                RaisePropertyChanged();
            }
        }
        public uint? VolumeTwo
        {
            get => Frame.VolumeTwo;
            private set
            {
                if (value == Frame.VolumeTwo)
                    return;
                if (value is not null)
                {
                    _isSaved = false;
                    System.Windows.Application.Current.Properties["BeginVolumeWritten"] = false;
                    Frame.VolumeTwo = value.Value;
                }

                RaisePropertyChanged();
            }
        }
        public uint? VolumeThree
        {
            get => Frame.VolumeThree;
            private set
            {
                if (value == Frame.VolumeThree)
                    return;
                if (value is not null)
                {
                    _isSaved = false;
                    System.Windows.Application.Current.Properties["BeginVolumeWritten"] = false;
                    Frame.VolumeThree = value.Value;
                }

                RaisePropertyChanged();
            }
        }
        public uint? VolumeFour
        {
            get => Frame.VolumeFour;
            private set
            {
                if (value == Frame.VolumeFour)
                    return;
                if (value is not null)
                {
                    _isSaved = false;
                    System.Windows.Application.Current.Properties["BeginVolumeWritten"] = false;
                    Frame.VolumeFour = value.Value;
                }

                RaisePropertyChanged();
            }
        }

        public bool ResetAll
        {
            get => _resetAll;
            set
            {
                if (value == _resetAll)
                    return;
                _resetAll = value;
                RaisePropertyChanged();
                // Reset runs after the notification, so it sees the new ResetAll value when it
                // chooses between zeroing and restoring.
                Reset();
            }
        }
        public bool ResetVolume
        {
            get => Frame.ResetVolume;
            set
            {
                if (value == Frame.ResetVolume)
                    return;
                Frame.ResetVolume = value;
                _isSaved = false;
                System.Windows.Application.Current.Properties["BeginVolumeWritten"] = false;
                RaisePropertyChanged();
            }
        }
        public bool ResetWorkTiem
        {
            get => Frame.ResetWorkTiem;
            set
            {
                if (value == Frame.ResetWorkTiem)
                    return;
                Frame.ResetWorkTiem = value;
                _isSaved = false;
                System.Windows.Application.Current.Properties["BeginVolumeWritten"] = false;
                RaisePropertyChanged();
            }
        }
        public string Error => ((IDataErrorInfo)Frame).Error;

        public string this[string columnName] => ((IDataErrorInfo)Frame)[columnName];

        /// <summary>
        /// Scales by 10, 100 or 1000 depending on powerOfTen, then removes '.' and ',' so that
        /// either culture's decimal separator disappears before parsing. For example, 12.5 with
        /// MinusTwo becomes 1250 and then "1250". uint.Parse throws on negative or out-of-range
        /// results.
        /// </summary>
        private static uint? GetUnit(double? value, PowerOfTen powerOfTen)
        {
            string? sValue = value.ToString();
            switch (powerOfTen)
            {
                case PowerOfTen.One:
                    break;
                case PowerOfTen.MinusOne:
                    sValue = (value *= 10).ToString();
                    break;
                case PowerOfTen.MinusTwo:
                    sValue = (value *= 100).ToString();
                    break;
                case PowerOfTen.MinusThree:
                    sValue = (value *= 1000).ToString();
                    break;
            }
            if (sValue.Contains("."))
                sValue = sValue = sValue.Replace(".", "");
            if (sValue.Contains(","))
                sValue = sValue = sValue.Replace(",", "");
            return uint.Parse(sValue);
        }

        /// <summary>
        /// Null passes through unchanged. Indexes 1 to 4 choose the matching input's PowerOfTen,
        /// and a missing locator, unit view model or input gives null, as does any other index.
        /// </summary>
        private static uint? GetUint(double? value, int entryImpulse)
        {
            if (value is null)
                return null;
            switch (entryImpulse)
            {
                case 1:
                    return ViewModelLocator.Current?.EntryImpulsUnitViewModel?.ImpulsOne == null ? null : GetUnit(value, ViewModelLocator.Current.EntryImpulsUnitViewModel.ImpulsOne.PowerOfTen);
                case 2:
                    return ViewModelLocator.Current?.EntryImpulsUnitViewModel?.ImpulsTwo == null ? null : GetUnit(value, ViewModelLocator.Current.EntryImpulsUnitViewModel.ImpulsTwo.PowerOfTen);
                case 3:
                    return ViewModelLocator.Current?.EntryImpulsUnitViewModel?.ImpulsThree == null ? null : GetUnit(value, ViewModelLocator.Current.EntryImpulsUnitViewModel.ImpulsThree.PowerOfTen);
                case 4:
                    return ViewModelLocator.Current?.EntryImpulsUnitViewModel?.ImpulsFour == null ? null : GetUnit(value, ViewModelLocator.Current.EntryImpulsUnitViewModel.ImpulsFour.PowerOfTen);
                default:
                    return null;
            }
        }

        /// <summary>
        ///     Gets the localized name for the page
        /// </summary>
        public override string Name { get; } = LanguageManager.Current.GetString("Control_BeginVolumeControl_Header");

        /// <summary>
        ///     Gets an according frame
        /// </summary>
        /// <returns>An according frame</returns>
        public override ParameterCloneable GetFrame()
        {
            return new BeginVolumeModel();
        }

        public override void Cleanup()
        {
            // Only the shared manager's DeviceChange subscription is removed here before the base
            // cleanup runs.
            HeatMeterManager.Current.DeviceChange -= Current_DeviceChange;
            base.Cleanup();
        }

        /// <summary>
        ///     Executes the accept command
        /// </summary>
        protected override void OnAcceptCommand()
        {
            try
            {
                IsEditMode = false;
                // These snapshots of the decimal entries and ResetAll are what Cancel and Reset
                // restore later.
                _oldVolumeOne = VolumeOneWithComa;
                _oldVolumeTwo = VolumeTwoWithComa;
                _oldVolumeThree = VolumeThreeWithComa;
                _oldVolumeFour = VolumeFourWithComa;
                _oldResetAll = ResetAll;

                // With ResetAll set, the frame volumes are forced to zero before sending, whatever
                // the entries show.
                if (ResetAll)
                {
                    VolumeOne = 0;
                    VolumeTwo = 0;
                    VolumeThree = 0;
                    VolumeFour = 0;
                }

                // Completed is subscribed on the returned object, and
                // BeginVolumeViewModel_Completed handles the device's answer.
                HeatMeterManager.Current.SetBeginVolumeModel(Frame).Completed += BeginVolumeViewModel_Completed;
            }
            catch (Exception ex)
            {
                // A failure starts a recursive retry while _repeat is above zero, allowing up to
                // three attempts from the initial count of 2. After that the error is shown and
                // the counter goes back to 2.
                if (_repeat > 0)
                {
                    _repeat--;
                    OnAcceptCommand();
                }
                else
                {
                    DialogManager.Current.OnShowAlert(ex.Message, LanguageManager.Current.GetString("Exception_ErrorTitle"));
                    _repeat = 2;
                }
            }
            finally
            {
                // This runs on success and on failure alike.
                _isSaved = true;
            }
        }

        /// <summary>
        ///     Executes the cancel command
        /// </summary>
        protected override void OnCancelCommand()
        {
            // Restoring ResetAll first may run Reset. The decimal entries assigned afterwards then
            // re-derive the frame volumes from the snapshots.
            ResetAll = _oldResetAll;
            // The reset flags come back from FrameTemp, the base class's copy of the frame.
            ResetVolume = ((BeginVolumeModel)FrameTemp).ResetVolume;
            ResetWorkTiem = ((BeginVolumeModel)FrameTemp).ResetWorkTiem;
            VolumeOneWithComa = _oldVolumeOne;
            VolumeTwoWithComa = _oldVolumeTwo;
            VolumeThreeWithComa = _oldVolumeThree;
            VolumeFourWithComa = _oldVolumeFour;
            // These explicit notifications refresh the bindings even when the setters above
            // returned early because the value had not changed.
            RaisePropertyChanged(nameof(ResetVolume));
            RaisePropertyChanged(nameof(ResetWorkTiem));
            _isSaved = true;
            // Setting the key to true together with _isSaved means the next device change clears
            // the frame volumes and reset flags.
            System.Windows.Application.Current.Properties["BeginVolumeWritten"] = true;
        }

        /// <summary>
        /// Any error code other than NoError throws. Otherwise a success message is shown, _spread
        /// lets inputs activated later start at 0, and the reset flags are cleared.
        /// </summary>
        private void BeginVolumeViewModel_Completed(ResponseEventArgs obj)
        {
            _isSaved = true;
            if (obj.ErrorCode != AT.Protocols.Pt012018.ErrorCodes.NoError)
            {
                throw new Exception();
            }
            DialogManager.Current.OnShowMessage(LanguageManager.Current.GetString("Message_SucessTitleMessage"), LanguageManager.Current.GetString("Message_SucessTitle"));
            _spread = true;
            ResetAll = false;
            ResetVolume = false;
            ResetWorkTiem = false;
        }

        /// <summary>
        /// Позволяет сбрасывать и загружать объемы  тепловодчика и объем накопленной энергии. 
        /// </summary>
        private void Reset()
        {
            // Setting the entries to zero already yields 0 in the frame through GetUint. Restoring
            // the snapshots re-derives the frame values, and the later null assignments only raise
            // notifications.
            if (ResetAll == true)
            {
                VolumeOneWithComa = 0;
                VolumeThreeWithComa = 0;
                VolumeTwoWithComa = 0;
                VolumeFourWithComa = 0;
                VolumeOne = 0;
                VolumeTwo = 0;
                VolumeThree = 0;
                VolumeFour = 0;
            }
            else
            {
                VolumeOneWithComa = _oldVolumeOne;
                VolumeThreeWithComa = _oldVolumeThree;
                VolumeTwoWithComa = _oldVolumeTwo;
                VolumeFourWithComa = _oldVolumeFour;
                VolumeOne = null;
                VolumeTwo = null;
                VolumeThree = null;
                VolumeFour = null;
            }
            _isSaved = true;
            System.Windows.Application.Current.Properties["BeginVolumeWritten"] = true;
        }

        private bool _resetAll;
        private bool _canCheck = true;

        private double? _volumeOneWithComa;
        private double? _volumeTwoWithComa;
        private double? _volumeThreeWithComa;
        private double? _volumeFourWithComa;

        private double? _oldVolumeOne;
        private double? _oldVolumeTwo;
        private double? _oldVolumeThree;
        private double? _oldVolumeFour;

        private bool _oldResetAll;

        /// <summary>
        /// Holds the retries left for OnAcceptCommand and is restored to 2 after the error is
        /// shown.
        /// </summary>
        private int _repeat = 2;
        /// <summary>
        /// Becomes true after the first successful write and is never cleared here.
        /// </summary>
        private bool _spread;
        private bool _isSaved;
    }
}
