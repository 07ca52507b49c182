/*
 * Edits a heat meter's identifiers (serial number, factory number, PID, client number and serial
 * prefix). It listens to two read services and to device changes on the shared HeatMeterManager.
 * Each read event copies the device's values into the bound Frame. The Elf2.1 read also fills the
 * prefix and clears the strikethrough. On accept, a firmware version string and a prefix-exists
 * flag from application properties choose between an Elf2.1 write that carries the prefix and the
 * plain identifier write. Read handlers are detached during accept validation and cleanup, and
 * attached again after accept or cancel.
 */
using System;
using System.ComponentModel;
using System.Windows;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using At.Application.Elf2Serwis.Utility;
using At.Application.Elf2Serwis.ViewModels.FramEdit;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Panel.Identifier
{
    public class IdentifierControlViewModel : FrameEditViewModel<IdentifierModel>, IDataErrorInfo
    {
        /// <summary>
        /// Localized header text, read once when the view model is created.
        /// </summary>
        public override string Name { get; } = LanguageManager.Current.GetString("Control_Identifier_Header");

        private string _prefixSn;
        
        /// <summary>
        /// Localized text that is searched for inside the firmware version string to tell whether
        /// the device runs Elf2.1 firmware.
        /// </summary>
        private readonly string _elf21Version = LanguageManager.Current.GetString("Version_Elf2.1");

        private string _version;

        private bool _readPrefixSn;

        private TextDecorationCollection _elf21FirmwareTextDecoration;

        public IdentifierControlViewModel()
        {
            // Removing before adding keeps at most one copy of each handler on the manager's
            // services. In C#, removing a handler that is not attached does nothing.
            HeatMeterManager.Current.IdentifierService.ReadParameter -= IdentifierService_ReadParameter;
            HeatMeterManager.Current.IdentifierService.ReadParameter += IdentifierService_ReadParameter;

            HeatMeterManager.Current.IdentifierElf21Service.ReadParameter -= IdentifierElf21Service_ReadParameter;
            HeatMeterManager.Current.IdentifierElf21Service.ReadParameter += IdentifierElf21Service_ReadParameter;

            HeatMeterManager.Current.DeviceChange -= Current_DeviceChange;
            HeatMeterManager.Current.DeviceChange += Current_DeviceChange;
        }

        /// <summary>
        /// Acts only when the new device is null. It empties every field, then reloads the firmware
        /// version and prefix flag from application properties.
        /// </summary>
        private void Current_DeviceChange(HeatMeterManager sender, HeatMeter device)
        {
            if (device != null)
                return;

            SerialNumber = null;
            FactoryNumber = null;
            PID = null;
            ClientNumber = null;
            PrefixSn = null;

            Elf21FirmwareTextDecoration = null;

            _version = System.Windows.Application.Current.Properties["FirmwareVersion"]?.ToString();
            // Requires the PrefixSnExists property to hold a bool, because unboxing a missing or
            // non-bool value throws.
            _readPrefixSn = (bool) System.Windows.Application.Current.Properties["PrefixSnExists"];

            // Example: a non-empty version that lacks the Elf2.1 text gets strikethrough whatever
            // the flag is. A null or empty version gets it only when the flag is false.
            if ((!string.IsNullOrEmpty(_version) && !_version.Contains(_elf21Version)) || !_readPrefixSn)
                Elf21FirmwareTextDecoration = TextDecorations.Strikethrough;
        }

        /// <summary>
        /// Strikethrough marks that the Elf2.1 path is unavailable, and null clears it. Change is
        /// raised on every set, even when the value is unchanged.
        /// </summary>
        public TextDecorationCollection Elf21FirmwareTextDecoration
        {
            get { return _elf21FirmwareTextDecoration; }
            set
            {
                _elf21FirmwareTextDecoration = value;
                RaisePropertyChanged(nameof(Elf21FirmwareTextDecoration));
            }
        }

        #region Properties

        /// <summary>
        /// Private setter: only the read handlers and device reset change this value. It writes
        /// through to Frame and notifies only on a real change.
        /// </summary>
        public uint? SerialNumber
        {
            get { return Frame.SerialNumber; }
            private set
            {
                if (value == Frame.SerialNumber)
                    return;

                Frame.SerialNumber = value;

                RaisePropertyChanged(nameof(SerialNumber));
            }
        }

        public uint? FactoryNumber
        {
            get { return Frame.FactoryNumber; }
            private set
            {
                if (Frame.FactoryNumber == value)
                    return;

                Frame.FactoryNumber = value;

                RaisePropertyChanged(nameof(FactoryNumber));
            }
        }

        /// <summary>
        /// Frame holds the PID in PidConverter's stored form. The getter converts it back for
        /// display, and the setter converts the incoming value before comparing and storing.
        /// </summary>
        public string PID
        {
            get { return PidConverter.Convert(Frame.PID); }
            private set
            {
                var newValue = PidConverter.Convert(value);

                if (newValue == Frame.PID)
                    return;

                Frame.PID = newValue;

                RaisePropertyChanged(nameof(PID));
            }
        }

        /// <summary>
        /// Kept in the view model rather than in Frame. It is used only when building the Elf2.1
        /// write request.
        /// </summary>
        public string PrefixSn
        {
            get { return _prefixSn; }
            private set
            {
                if (value == _prefixSn)
                    return;

                _prefixSn = value;

                RaisePropertyChanged(nameof(PrefixSn));
            }
        }

        /// <summary>
        /// The only identifier with a public setter, so it is the one the user can edit directly.
        /// </summary>
        public uint? ClientNumber
        {
            get { return Frame.ClientNumber; }
            set
            {
                if (value == Frame.ClientNumber)
                    return;

                Frame.ClientNumber = value;

                RaisePropertyChanged(nameof(ClientNumber));
            }
        }

        #endregion
        
        #region Implementacja FrameEditViewModel
        
        /// <summary>
        /// Supplies a fresh, empty IdentifierModel as the frame to edit.
        /// </summary>
        public override ParameterCloneable GetFrame()
        {
            return new IdentifierModel();
        }

        protected override void OnAcceptCommand()
        {
            try
            {
                // Nothing is written while the frame reports invalid input.
                if (!Frame.IsValid)
                    return;

                // Falls back to the application property when no device change has loaded the
                // version yet.
                if(_version == null)
                    _version = System.Windows.Application.Current.Properties["FirmwareVersion"]?.ToString();

                // If the version is still null, Contains throws, and the catch block shows the
                // message as an alert.
                if (_version.Contains(_elf21Version) && _readPrefixSn)
                {
                    var request = new IdentifierElf21Model()
                    {
                        SerialNumber = Frame.SerialNumber,
                        ClientNumber = Frame.ClientNumber,
                        FactoryNumber = Frame.FactoryNumber,
                        PID = Frame.PID,
                        Prefix = PrefixSn
                    };

                    // The completion handler only reports failures, so a successful write shows
                    // nothing.
                    HeatMeterManager.Current.SetIdentifierElf21Model(request).Completed += IdentifierControlViewModel_Completed;
                }
                else
                {
                    HeatMeterManager.Current.SetIdentifierModel(Frame).Completed += IdentifierControlViewModel_Completed;
                }
            }
            catch (Exception exception)
            {
                DialogManager.Current.OnShowAlert(exception.Message, LanguageManager.Current.GetString("Exception_ErrorTitle"));
            }
            finally
            {
                // Runs whether the write started, was skipped as invalid, or threw. This way later
                // reads reach the view model again.
                HeatMeterManager.Current.IdentifierService.ReadParameter -= IdentifierService_ReadParameter;
                HeatMeterManager.Current.IdentifierService.ReadParameter += IdentifierService_ReadParameter;

                HeatMeterManager.Current.IdentifierElf21Service.ReadParameter -= IdentifierElf21Service_ReadParameter;
                HeatMeterManager.Current.IdentifierElf21Service.ReadParameter += IdentifierElf21Service_ReadParameter;
            }
        }

        protected override void OnValidateAccept()
        {
            // Detaches both read handlers before base validation. OnAcceptCommand and
            // OnCancelCommand attach them again.
            HeatMeterManager.Current.IdentifierService.ReadParameter -= IdentifierService_ReadParameter;
            HeatMeterManager.Current.IdentifierElf21Service.ReadParameter -= IdentifierElf21Service_ReadParameter;
            base.OnValidateAccept();
        }

        protected override void OnCancelCommand()
        {
            HeatMeterManager.Current.IdentifierService.ReadParameter -= IdentifierService_ReadParameter;
            HeatMeterManager.Current.IdentifierService.ReadParameter += IdentifierService_ReadParameter;

            HeatMeterManager.Current.IdentifierElf21Service.ReadParameter -= IdentifierElf21Service_ReadParameter;
            HeatMeterManager.Current.IdentifierElf21Service.ReadParameter += IdentifierElf21Service_ReadParameter;

            // Re-raising all five properties makes bindings re-read the current values and drop
            // uncommitted text.
            RaisePropertyChanged(nameof(SerialNumber));
            RaisePropertyChanged(nameof(FactoryNumber));
            RaisePropertyChanged(nameof(PID));
            RaisePropertyChanged(nameof(ClientNumber));
            RaisePropertyChanged(nameof(PrefixSn));
        }

        private void IdentifierControlViewModel_Completed(ResponseEventArgs e)
        {
            // A zero error code means success. Any other code is turned into a localized message.
            if (e.ErrorCode != 0)
                DialogManager.Current.OnShowAlert(LanguageManager.String(e.ErrorCode), LanguageManager.Current.GetString("Exception_ErrorTitle"));
        }

        public string Error
        {
            // Validation is delegated entirely to the frame's own IDataErrorInfo.
            get { return ((IDataErrorInfo)Frame).Error; }
        }

        public string this[string columnName]
        {
            get { return ((IDataErrorInfo)Frame)[columnName]; }
        }

        /// <summary>
        /// Handles the plain identifier read. Event args of any other type are ignored.
        /// </summary>
        private void IdentifierService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            if (!(responseEventArgs is IdentifiersReadEventArgs args))
                return;

            SerialNumber = args.SerialNumber;
            FactoryNumber = args.FactoryNumber;
            PID = PidConverter.Convert(args.Pid);
            ClientNumber = args.ClientNumber;
            // This firmware path has no prefix, so it is cleared and the Elf2.1 marker is struck
            // through.
            PrefixSn = null;
            _prefixSn = PrefixSn;
            Elf21FirmwareTextDecoration = TextDecorations.Strikethrough;
        }

        /// <summary>
        /// Handles the Elf2.1 read, which carries the full serial data including the prefix.
        /// </summary>
        private void IdentifierElf21Service_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            if (!(responseEventArgs is FullSnReadEventArgs args))
                return;

            Elf21FirmwareTextDecoration = null;
            SerialNumber = args.Sn;
            FactoryNumber = args.Fn;
            PID = PidConverter.Convert(args.Pid);
            ClientNumber = args.ClientNumber;
            // PrefixConverter builds the prefix text from the whole event args object.
            PrefixSn = PrefixConverter.ObjectToString(args);
            _prefixSn = PrefixSn;
        }

        /// <summary>
        /// Detaches all three handlers so the long-lived manager no longer calls into this view
        /// model.
        /// </summary>
        public override void Cleanup()
        {
            HeatMeterManager.Current.DeviceChange -= Current_DeviceChange;
            HeatMeterManager.Current.IdentifierService.ReadParameter -= IdentifierService_ReadParameter;
            HeatMeterManager.Current.IdentifierElf21Service.ReadParameter -= IdentifierElf21Service_ReadParameter;
            base.Cleanup();
        }

        #endregion
    }
}
