/*
 * Reads and writes the device's metrological parameters. Each controller request is paired with a
 * one-shot handler that passes the reply to the base class's OnReadParameter or OnWriteParameter.
 */
using At.Application.Elf2Serwis.Models.FrameEditModels;

using Elf2.Core;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Services
{
    /// <summary>
    /// Usługa do odczytu / zapisu parametrów metrologicznych
    /// </summary>
    public class MetrologicService : BaseService<MetrologyParametersModel, ResponseEventArgs>
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="elfController">Kontroler Elf2</param>
        public MetrologicService(ElfController elfController)
            : base(elfController)
        {
        }

        /// <summary>
        /// Odczyt parametrów
        /// </summary>
        protected override void OnReadDevice()
        {
            // Removing before adding leaves a single subscription even after repeated reads.
            ElfController.MetrologicParametersRead -= ElfController_MetrologicParametersRead;
            ElfController.MetrologicParametersRead += ElfController_MetrologicParametersRead;
            ElfController.ReadMetrologicParameters();
        }

        /// <summary>
        /// Zapis parametrów
        /// </summary>
        /// <param name="model">Model do zapisu</param>
        protected override void OnWriteDevice(MetrologyParametersModel model)
        {
            // The write reply is awaited on MetrologicParametersWrittenWithJumper; the handler's
            // name differs from the event's.
            ElfController.MetrologicParametersWrittenWithJumper -= ElfController_MetrologicParametersWritten;
            ElfController.MetrologicParametersWrittenWithJumper += ElfController_MetrologicParametersWritten;
            // Connects only if no connection is open yet.
            if (!ElfController.IsConnected)
            {
                ElfController.Connect();
            }

            // The model's values go in this order, followed by the fixed arguments 1 and false,
            // which are the same for every write.
            ElfController.WriteMetrologicParameters(model.Dn.Value,
                model.WorkMode.Value,
                model.Location.Value,
                model.DtInsensitivityThreshold, model.CoolnessThreshold.Value,
                model.Qp.Value, model.Qs.Value,
                model.QStart.Value, model.MinimumFlowThreshold.Value, 1,
                false
            );
        }

        /// <summary>
        /// Odczyt parametrów metrologicznych
        /// </summary>
        /// <param name="sender">Podmiot wysłany</param>
        /// <param name="e">Zdarzenie argumetny</param>
        private void ElfController_MetrologicParametersRead(object sender, MetrologicParametersReadEventArgs e)
        {
            // The handler detaches itself first, so one read call produces one ReadParameter
            // event.
            ElfController.MetrologicParametersRead -= ElfController_MetrologicParametersRead;
            OnReadParameter(e);
        }

        /// <summary>
        /// Zapis parametrów metrologicznych
        /// </summary>
        /// <param name="sender">Podmiot wysyłający zdarzenie</param>
        /// <param name="e">Zdarzenie argumenty</param>
        private void ElfController_MetrologicParametersWritten(object sender, ResponseEventArgs e)
        {
            // Detaching before forwarding means one reply raises WriteParameter only once.
            ElfController.MetrologicParametersWrittenWithJumper -= ElfController_MetrologicParametersWritten;
            OnWriteParameter(e);
        }
    }
}
