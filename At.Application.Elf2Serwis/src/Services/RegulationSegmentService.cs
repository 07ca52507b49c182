using System.Linq;

using At.Application.Elf2Serwis.Models.FrameEditModels;

using Elf2.Core;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Services
{
    /// <summary>
    /// Usługa do odczytu / zapisu segmentu regulacji
    /// </summary>
    public class RegulationSegmentService : BaseService<RegulationSegmentModel, ResponseEventArgs>
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="elfController">Kontroler ELF2</param>
        public RegulationSegmentService(ElfController elfController)
            : base(elfController)
        {
        }

        /// <summary>
        /// Odczyt parametrów
        /// </summary>
        protected override void OnReadDevice()
        {
            ElfController.RegulationSegmentRead -= ElfController_RegulationSegmentRead1; ;
            ElfController.RegulationSegmentRead += ElfController_RegulationSegmentRead1;
            ElfController.ReadRegulationSegment();
        }

        /// <summary>
        /// Zapis parametrów
        /// </summary>
        /// <param name="model">Model do zapisu</param>
        protected override void OnWriteDevice(RegulationSegmentModel model)
        {
            uint[] flowTransducerHigherTemperature = model.FlowTransducerHigherTemperature.Select(keyValuePair => keyValuePair.Value).ToArray();
            uint[] flowTransducerLowerTemperature = model.FlowTransducerLowerTemperature.Select(keyValuePair => keyValuePair.Value).ToArray();

            ElfController.RegulationSegmentWritten -= ElfController_RegulationSegmentWritten1;
            ElfController.RegulationSegmentWritten += ElfController_RegulationSegmentWritten1;
            if (!ElfController.IsConnected)
            {
                ElfController.Connect();
            }

            ElfController.WriteRegulationSegment(flowTransducerHigherTemperature, flowTransducerLowerTemperature, false);
        }

        /// <summary>
        /// Obsłużenie odczytu segmentu regulacji
        /// </summary>
        /// <param name="sender">Podmiot wysyłający zdarzenie</param>
        /// <param name="e">Argumenty zdarzenia</param>
        private void ElfController_RegulationSegmentRead1(object sender, RegulationSegmentReadEventArgs e)
        {
            ElfController.RegulationSegmentRead -= ElfController_RegulationSegmentRead1;
            OnReadParameter(e);
        }

        /// <summary>
        /// Obsłużenie zdarzenia zapisu parametru segmentu regulacji
        /// </summary>
        /// <param name="sender">Podmiot wysyłający zdarzenie</param>
        /// <param name="e">Argumenty zdarzenia</param>
        private void ElfController_RegulationSegmentWritten1(object sender, ResponseEventArgs e)
        {
            ElfController.RegulationSegmentWritten -= ElfController_RegulationSegmentWritten1;
            OnWriteParameter(e);
        }
    }
}
