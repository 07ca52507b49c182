using System;

using At.Application.Elf2Serwis.Models.FrameEditModels;

using Elf2.Core;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Services
{
    /// <summary>
    /// Usługa do odczytania aktualnych parametrów heatThreshold
    /// </summary>
    public class ReadHeatThresholdService : BaseService<MetrologyParametersModel, ResponseEventArgs>
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="elfController">Kontroler Elf2</param>
        public ReadHeatThresholdService(ElfController elfController)
            : base(elfController)
        {
        }

        /// <summary>
        /// Odczyt parametrów
        /// </summary>
        protected override void OnReadDevice()
        {
            ElfController.MinThresholdTemperatureRead -= ElfController_MinThresholdTemperatureRead;
            ElfController.MinThresholdTemperatureRead += ElfController_MinThresholdTemperatureRead;
            ElfController.ReadMinThresholdTemperature();
        }

        /// <summary>
        /// Obsłużenie zdarzenia odczyt minimalnej temperatury ogrzania
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ElfController_MinThresholdTemperatureRead(object sender,
            MinThresholdTemperatureReadEventArgs e)
        {
            ElfController.MinThresholdTemperatureRead -= ElfController_MinThresholdTemperatureRead;
            OnReadParameter(e);
        }

        /// <summary>
        /// Zapis parametrów
        /// </summary>
        /// <param name="model">Model do zapisu</param>
        protected override void OnWriteDevice(MetrologyParametersModel model)
        {
            throw new NotSupportedException();
        }
    }
}
