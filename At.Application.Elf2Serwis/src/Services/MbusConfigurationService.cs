using At.Application.Elf2Serwis.Models.FrameEditModels;

using Elf2.Core;
using Elf2.Core.EventArgs;

using Parities = AT.Protocols.Pt012018.Enums.Parities;

namespace At.Application.Elf2Serwis.Services
{
    /// <summary>
    /// Usługa do odczytu / zapisu parametrów MBus
    /// </summary>
    public class MBusConfigurationService : BaseService<MBusModel, ResponseEventArgs>
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="elfController">Kontroler Elf2</param>
        public MBusConfigurationService(ElfController elfController)
            : base(elfController)
        {
        }

        /// <summary>
        /// Obsłużenie zdarzenia odczytu parametrów modyfikujących połączenie MBus z polem
        /// </summary>
        /// <param name="sender">Nadawca</param>
        /// <param name="e">Argumenty zdarzenia</param>
        private void ElfController_MbusParametersRead(object sender, MbusParametersReadEventArgs e)
        {
            ElfController.MbusParametersRead -= ElfController_MbusParametersRead;
            OnReadParameter(e);
        }

        /// <summary>
        /// Obsłużenie zdarzenia zapisu parametrów modyfikujących połączenie MBus z polem
        /// </summary>
        /// <param name="sender">Nadawca</param>
        /// <param name="e">Argumenty zdarzenia</param>
        private void ElfController_MbusParametersWritten(object sender, ResponseEventArgs e)
        {
            ElfController.MbusParametersWritten -= ElfController_MbusParametersWritten;
            OnWriteParameter(e);
        }

        /// <summary>
        /// Odczyt parametrów
        /// </summary>
        protected override void OnReadDevice()
        {
            ElfController.MbusParametersRead -= ElfController_MbusParametersRead;
            ElfController.MbusParametersRead += ElfController_MbusParametersRead;
            ElfController.ReadMbusParameters();
        }

        /// <summary>
        /// Zapis parametrów
        /// </summary>
        /// <param name="model">Model do zapisu</param>
        protected override void OnWriteDevice(MBusModel model)
        {
            ElfController.MbusParametersWritten -= ElfController_MbusParametersWritten;
            ElfController.MbusParametersWritten += ElfController_MbusParametersWritten;
            if (!ElfController.IsConnected)
            {
                ElfController.Connect();
            }

            ElfController.WriteMbusParameters(model.UartSpeed.Value, model.NetworkNumber.Value,
                model.Parity ? Parities.Even : Parities.Off);
        }
    }
}
