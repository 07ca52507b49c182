/*
 * The constructor subscribes to the read-register service. ReadCommand starts a read, and the
 * service's ReadParameter event later delivers the result. That result is stored and announced
 * through four nullable counter properties.
 */
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using Elf2.Core.EventArgs;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace At.Application.Elf2Serwis.Controls.ToolBars
{
    /// <summary>Reads the meter's global (LCD) counters and shows them.</summary>
    public class GlobalCounterViewModel : ViewModelBase
    {
        /// <summary>
        /// Stays null until the first matching response, so all four counters read null until then.
        /// </summary>
        private GlobalRegisterReadEventArgs _registers;

        public GlobalCounterViewModel()
        {
            HeatMeterManager.Current.ReadGlobalRegisterService.ReadParameter += ReadGlobalRegisterService_ReadParameter;
            ReadCommand = new RelayCommand(() => HeatMeterManager.Current.ReadGlobalRegisters());
        }

        public string RefreshName { get; } = LanguageManager.Current.GetString("Refresh");

        public RelayCommand ReadCommand { get; }

        public uint? EnergyLcd => _registers?.EnergyLcd;
        public uint? CoolnessEnergyLcd => _registers?.CoolnessEnergyLcd;
        public uint? VolumeLcd => _registers?.VolumeLcd;
        public uint? CoolnessVolumeLcd => _registers?.CoolnessVolumeLcd;

        private void ReadGlobalRegisterService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            // Responses of any other type are ignored and leave the earlier values in place.
            if (!(responseEventArgs is GlobalRegisterReadEventArgs registers))
                return;
            // A single stored object backs all four properties, so they always change together.
            _registers = registers;
            RaisePropertyChanged(nameof(EnergyLcd));
            RaisePropertyChanged(nameof(CoolnessEnergyLcd));
            RaisePropertyChanged(nameof(VolumeLcd));
            RaisePropertyChanged(nameof(CoolnessVolumeLcd));
        }
    }
}
