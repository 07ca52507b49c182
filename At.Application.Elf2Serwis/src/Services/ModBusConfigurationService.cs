using AT.Protocols.Pt012018.Enums;

using At.Application.Elf2Serwis.Models.FrameEditModels;

using Elf2.Core;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Services
{
    /// <summary>
    /// Usługa do odczytu / zapisu parametrów ModBus
    /// </summary>
    public class ModBusConfigurationService : BaseService<ModBusModel, ResponseEventArgs>
    {
        private bool _wasWritten;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="elfController">Kontroler Elf2</param>
        public ModBusConfigurationService(ElfController elfController)
            : base(elfController)
        {
        }

        /// <summary>
        /// Obsłużenie zdarzenia odczytu parametrów modyfikujących połączenie ModBus z polem
        /// </summary>
        /// <param name="sender">Nadawca</param>
        /// <param name="e">Argumenty zdarzenia</param>
        private void ElfController_ModbusParametersRead(object sender, ModbusParametersReadEventArgs e)
        {
            ElfController.ModbusParametersRead -= ElfController_ModbusParametersRead;
            OnReadParameter(e);
        }

        /// <summary>
        /// Obsłużenie zdarzenia zapisu parametrów modyfikujących połączenie ModBus z polem
        /// </summary>
        /// <param name="sender">Nadawca</param>
        /// <param name="e">Argumenty zdarzenia</param>
        private void ElfController_ModbusParametersWritten(object sender, ResponseEventArgs e)
        {
            ElfController.ModbusParametersWritten -= ElfController_ModbusParametersWritten;
            _wasWritten = true;
            OnWriteParameter(e);
        }

        /// <summary>
        /// Odczyt parametrów
        /// </summary>
        protected override void OnReadDevice()
        {
            ElfController.ModbusParametersRead -= ElfController_ModbusParametersRead;
            ElfController.ModbusParametersRead += ElfController_ModbusParametersRead;
            ElfController.ReadModbusParameters();
        }

        /// <summary>
        /// Zapis parametrów
        /// </summary>
        /// <param name="model">Model do zapisu</param>
        protected override void OnWriteDevice(ModBusModel model)
        {
            _wasWritten = false;
            ElfController.ModbusParametersWritten -= ElfController_ModbusParametersWritten;
            ElfController.ModbusParametersWritten += ElfController_ModbusParametersWritten;
            if (!ElfController.IsConnected)
            {
                ElfController.Connect();
            }

            ElfController.WriteModbusParameters(model.UartSpeed.Value, model.NetworkNumber.Value,
                model.Parity ? Parities.Even : Parities.Off);
        }
    }
}
