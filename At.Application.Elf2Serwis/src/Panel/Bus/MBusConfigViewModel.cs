/*
 * View model for the M-Bus bus settings panel, fed by events from the shared HeatMeterManager.
 * M-Bus configuration reads and archive-type reads are turned into NetworkNumber, Parity,
 * UartSpeed and ArchiveType. A device change clears those fields. The FirmwareVersion application
 * property decides whether the archive type is editable (Elf 2.1) or struck through and forced to
 * NoArchive. Accept writes the M-Bus frame when it is valid and changed, then polls a static flag
 * set by the completion callback, and for Elf 2.1 firmware also writes the archive type. Cleanup
 * must run to detach the handlers from the singleton manager.
 */
using System;
using System.Threading;
using System.Windows;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Enums;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Panel.Bus
{
    public class MBusConfigViewModel : BaseBusViewModel<MBusModel>
    {
        /// <summary>
        /// Static, so it is shared by every instance. The completion callback sets it to true. The
        /// constructor, SetDecorationsForFirmwareVersion and OnAcceptCommand reset it.
        /// Current_DeviceChange reads it to decide whether to clear Parity.
        /// </summary>
        private static bool _saveCompleted;
        public override string Name { get; } = LanguageManager.Current.GetString("MBus_Control_Header");

        /// <summary>
        /// Elf 2.1 wersja FW
        /// </summary>
        private readonly string _elf21Version = LanguageManager.Current.GetString("Version_Elf2.1");


        public MBusConfigViewModel()
        {
            // Each -= before += detaches this same instance's handler if it is already attached,
            // so no instance is subscribed twice. Handlers of other instances remain until their
            // own Cleanup.
            HeatMeterManager.Current.MBusConfigurationService.ReadParameter -= MBusConfigurationService_ReadParameter;
            HeatMeterManager.Current.MBusConfigurationService.ReadParameter += MBusConfigurationService_ReadParameter;

            HeatMeterManager.Current.ArchiveTypeService.ReadParameter -= ArchiveTypeService_ReadParameter;
            HeatMeterManager.Current.ArchiveTypeService.ReadParameter += ArchiveTypeService_ReadParameter;

            HeatMeterManager.Current.DeviceChange -= Current_DeviceChange;
            HeatMeterManager.Current.DeviceChange += Current_DeviceChange;
            // Because the flag is static, this also resets it for any other live instance.
            _saveCompleted = false;
        }

        /// <summary>
        /// Clears the network number and speed for the new device. Parity is cleared only if a save
        /// has completed since the last reset. The decoration call that follows resets the flag
        /// again.
        /// </summary>
        private void Current_DeviceChange(HeatMeterManager sender, HeatMeter device)
        {
            NetworkNumber = null;
            if (_saveCompleted) Parity = false;
            UartSpeed = null;
            SetDecorationsForFirmwareVersion();
        }

        private void MBusConfigurationService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            // Other event-args types from the service are ignored.
            if (!(responseEventArgs is MbusParametersReadEventArgs frame)) return;
            // Runs before the fields are filled. For non-2.1 firmware this also forces the archive
            // type to NoArchive.
            SetDecorationsForFirmwareVersion();
            // An address of 0 is shown as 1. For example, 0 becomes 1 and 5 stays 5.
            NetworkNumber = frame.Address == 0 ? (byte?)1 : frame.Address;
            // Parity is a flag: true only for even parity, and every other parity value gives
            // false.
            Parity = frame.Parity == Parities.Even;
            // A baud rate outside the mapped set throws from inside this event handler.
            SetViewModelSpeed(frame.BaudRate);
        }

        /// <summary>
        /// Static, so it touches no instance state. It shows an alert on error, but sets
        /// _saveCompleted to true in every case, so the wait loop in OnAcceptCommand also ends
        /// after a failed write.
        /// </summary>
        private static void MBusConfigViewModel_Completed(ResponseEventArgs responseEventArgs)
        {
            if (responseEventArgs.ErrorCode != ErrorCodes.None) DialogManager.Current.OnShowAlert(LanguageManager.String(responseEventArgs.ErrorCode), LanguageManager.Current.GetString("Exception_ErrorTitle"));
            _saveCompleted = true;
        }

        private void ArchiveTypeService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            if (!(responseEventArgs is LastArchivLastReadEventArgs lastArchivLastRead)) return;
            SetDecorationsForFirmwareVersion();
            // The field is set before the property so both hold the value read from the device.
            _archiveType = (Enums.LastArchiveTypeExtended)lastArchivLastRead.Type;
            ArchiveType = _archiveType;
        }

        private void SetDecorationsForFirmwareVersion()
        {
            _saveCompleted = false;
            // The version comes from the application-wide Properties dictionary. A missing entry
            // yields null.
            var firmwareVersion = System.Windows.Application.Current.Properties["FirmwareVersion"]?.ToString();
            // Only a non-empty version that lacks the Elf 2.1 text counts as older firmware. A
            // null or empty version takes the else branch and is treated as Elf 2.1.
            if (!string.IsNullOrEmpty(firmwareVersion) && !firmwareVersion.Contains(_elf21Version))
            {
                // Older firmware gets the archive option struck through and its type forced to
                // NoArchive.
                Elf21FirmwareTextDecoration = TextDecorations.Strikethrough;
                _isNewElf = false;
                IsNewElf = _isNewElf;
                _archiveType = Enums.LastArchiveTypeExtended.NoArchive;
                ArchiveType = _archiveType;
            }
            else
            {
                Elf21FirmwareTextDecoration = null;
                _isNewElf = true;
                IsNewElf = _isNewElf;
            }
        }

        /// <summary>
        /// Maps the protocol enum to bits per second for the view and is the inverse of
        /// SetModelSpeed. For example, BaudRate2400 gives 2400.
        /// </summary>
        private void SetViewModelSpeed(MbusBaudRates value)
        {
            switch (value)
            {
                case MbusBaudRates.BaudRate150:
                    UartSpeed = 150;
                    break;
                case MbusBaudRates.BaudRate300:
                    UartSpeed = 300;
                    break;
                case MbusBaudRates.BaudRate600:
                    UartSpeed = 600;
                    break;
                case MbusBaudRates.BaudRate1200:
                    UartSpeed = 1200;
                    break;
                case MbusBaudRates.BaudRate2400:
                    UartSpeed = 2400;
                    break;
                case MbusBaudRates.BaudRate4800:
                    UartSpeed = 4800;
                    break;
                case MbusBaudRates.BaudRate9600:
                    UartSpeed = 9600;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        /// <summary>
        /// Writes pending edits in two steps: the M-Bus frame, then, for Elf 2.1 firmware only, the
        /// archive type.
        /// </summary>
        protected override void OnAcceptCommand()
        {
            try
            {
                // Zapisywany jest standardowo parametr MBus
                if (Frame.IsValid && Frame.ShouldBeSave((MBusModel)FrameTemp))
                {
                    // Reset before the write so the loop waits for this write's completion and not
                    // an earlier one.
                    _saveCompleted = false;
                    // The Completed handler is attached after SetMbusModel returns. The loop below
                    // then blocks this thread in 100 ms steps until the callback sets the flag or
                    // the manager state becomes Waiting.
                    HeatMeterManager.Current.SetMbusModel(Frame).Completed += MBusConfigViewModel_Completed;
                    while (!_saveCompleted && HeatMeterManager.Current.State != HeatMeterManagerState.Waiting) Thread.Sleep(100);
                }

                // This check is stricter than SetDecorationsForFirmwareVersion: a missing version
                // skips the archive write here. That write is not waited for.
                var firmwareVersion = System.Windows.Application.Current.Properties["FirmwareVersion"]?.ToString();
                if (firmwareVersion != null && firmwareVersion.Contains(_elf21Version))
                {
                    HeatMeterManager.Current.SetArchiveType(new LastArchiveModel { ArchiveType = ArchiveType }).Completed += MBusConfigViewModel_Completed;
                }
            }
            catch (Exception ex)
            {
                // An exception from either write step is shown as an alert and is not rethrown.
                DialogManager.Current.OnShowAlert(ex.Message, LanguageManager.Current.GetString("Exception_ErrorTitle"));
            }
        }

        /// <summary>
        /// Raises change notifications so the bindings reread the values. The speed is rebuilt from
        /// the stored frame, or cleared when the frame has none.
        /// </summary>
        protected override void OnCancelCommand()
        {
            RaisePropertyChanged(nameof(NetworkNumber));
            RaisePropertyChanged(nameof(Parity));
            if (Frame.UartSpeed.HasValue)
            {
                SetViewModelSpeed(Frame.UartSpeed.GetValueOrDefault());
            }
            else
            {
                UartSpeed = null;
            }
            RaisePropertyChanged(nameof(UartSpeed));
            // The archive type is refreshed too, since Accept may write it.
            RaisePropertyChanged(nameof(ArchiveType));
        }

        /// <summary>
        /// Maps bits per second to the protocol enum. Null and unlisted values, such as 19200,
        /// leave Frame.UartSpeed unchanged.
        /// </summary>
        protected override void SetModelSpeed(uint? value)
        {
            switch (value)
            {
                case 150:
                    Frame.UartSpeed = MbusBaudRates.BaudRate150;
                    break;
                case 300:
                    Frame.UartSpeed = MbusBaudRates.BaudRate300;
                    break;
                case 600:
                    Frame.UartSpeed = MbusBaudRates.BaudRate600;
                    break;
                case 1200:
                    Frame.UartSpeed = MbusBaudRates.BaudRate1200;
                    break;
                case 2400:
                    Frame.UartSpeed = MbusBaudRates.BaudRate2400;
                    break;
                case 4800:
                    Frame.UartSpeed = MbusBaudRates.BaudRate4800;
                    break;
                case 9600:
                    Frame.UartSpeed = MbusBaudRates.BaudRate9600;
                    break;
            }
        }

        /// <summary>
        /// Detaches all three handlers that the constructor attached; the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            HeatMeterManager.Current.DeviceChange -= Current_DeviceChange;
            HeatMeterManager.Current.MBusConfigurationService.ReadParameter -= MBusConfigurationService_ReadParameter;
            HeatMeterManager.Current.ArchiveTypeService.ReadParameter -= ArchiveTypeService_ReadParameter;

            base.Cleanup();
        }

        /// <summary>
        /// Returns a fresh, empty MBusModel each time it is called.
        /// </summary>
        public override ParameterCloneable GetFrame()
        {
            return new MBusModel();
        }
    }
}
