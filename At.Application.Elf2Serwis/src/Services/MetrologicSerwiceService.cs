/*
 * Writes the metrological parameters, unit and pulse output type, to the device; a read does
 * nothing. The write attaches a one-shot handler, connects if needed, sends both values and
 * reports the reply through OnWriteParameter.
 */
using Elf2.Core;
using Elf2.Core.EventArgs;
using At.Application.Elf2Serwis.Models.FrameEditModels;

namespace At.Application.Elf2Serwis.Services
{
    public class MetrologicSerwiceService : BaseService<MetrologyParametersModel, ResponseEventArgs>
    {
        public MetrologicSerwiceService(ElfController elfController) : base(elfController)
        {
        }

        protected override void OnReadDevice()
        {
        }

        protected override void OnWriteDevice(MetrologyParametersModel model)
        {
            ElfController.MetrologicParametersWritten -= ElfController_MetrologicParametersWritten;
            ElfController.MetrologicParametersWritten += ElfController_MetrologicParametersWritten;

            if (!ElfController.IsConnected)
                ElfController.Connect();
            // Unit and PulseOutputType are unwrapped with .Value, so each must hold a value.
            ElfController.WriteMetrologicParameters(model.Unit.Value, model.PulseOutputType.Value);
        }

        private void ElfController_MetrologicParametersWritten(object sender, ResponseEventArgs e)
        {
            ElfController.MetrologicParametersWritten -= ElfController_MetrologicParametersWritten;
            OnWriteParameter(e);
        }
    }
}
