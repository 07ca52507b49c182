/*
 * Switches the flow transducer's legalization and calibration modes. OnWriteDevice sends the
 * legalization command and then the calibration command, for whichever of the two flags are set.
 * Both commands share one handler. It detaches from both events on the first reply, signals
 * autoResetEvent and reports the reply through OnWriteParameter.
 */
using Elf2.Core;
using Elf2.Core.EventArgs;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using System.Threading;

namespace At.Application.Elf2Serwis.Services
{
    public class OperatingModeService : BaseService<OperatingModeModel, ResponseEventArgs>
    {
        private AutoResetEvent autoResetEvent = new AutoResetEvent(false);

        public OperatingModeService(ElfController elfController) : base(elfController)
        {
        }

        protected override void OnReadDevice()
        {
        }

        protected override void OnWriteDevice(OperatingModeModel model)
        {
            // The two flags are checked independently, not as alternatives, so one model can send
            // both commands in turn.
            if (model.LegalizationMode)
            {
                SetLegalization(model);
            }
            if (model.CalibrationMode)
            {
                SetCalibration(model);
            }
        }

        private void SetCalibration(OperatingModeModel model)
        {
            // Calibration replies are handled by the same method as legalization replies.
            ElfController.FlowTransducerCalibrationModeSet -= ElfController_FlowTransducerLegalizationModeSet;
            ElfController.FlowTransducerCalibrationModeSet += ElfController_FlowTransducerLegalizationModeSet;

            if (!ElfController.IsConnected)
                ElfController.Connect();
            ElfController.SetFlowTransducerCalibrationMode(model.CalibrationState);
        }

        private void SetLegalization(OperatingModeModel model)
        {           
            ElfController.FlowTransducerLegalizationModeSet -= ElfController_FlowTransducerLegalizationModeSet;
            ElfController.FlowTransducerLegalizationModeSet += ElfController_FlowTransducerLegalizationModeSet;

            if (!ElfController.IsConnected)
                ElfController.Connect();
            ElfController.SetFlowTransducerLegalizationMode(model.LegalizationState);
        }

        private void ElfController_FlowTransducerLegalizationModeSet(object sender, ResponseEventArgs e)
        {
            // Detaches from both events, whichever of them fired.
            ElfController.FlowTransducerCalibrationModeSet -= ElfController_FlowTransducerLegalizationModeSet;
            ElfController.FlowTransducerLegalizationModeSet -= ElfController_FlowTransducerLegalizationModeSet;          
            autoResetEvent.Set();
            OnWriteParameter(e);

        }
    }
}
