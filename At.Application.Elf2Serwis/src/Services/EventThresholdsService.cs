/*
 * Reads and writes the device's event thresholds through the shared ElfController. Each operation
 * attaches a handler that removes itself on the first reply and forwards that reply to
 * OnReadParameter or OnWriteParameter.
 */
using Elf2.Core;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Services
{
    public class EventThresholdsService : BaseService<EventThresholdsModel, ResponseEventArgs>
    {      
        public EventThresholdsService(ElfController elfController) : base(elfController)
        { }

        protected override void OnReadDevice()
        {
            ElfController.EventThresholdsRead -= ElfController_EventThresholdsRead;
            ElfController.EventThresholdsRead += ElfController_EventThresholdsRead;
            ElfController.ReadEventThresholds();
        }

        protected override void OnWriteDevice(EventThresholdsModel model)
        {
            ElfController.EventThresholdsWritten -= ElfController_EventThresholdsWritten;
            ElfController.EventThresholdsWritten += ElfController_EventThresholdsWritten;

            // A write opens the connection first if it is down; the read path does not do this.
            if (!ElfController.IsConnected)
                ElfController.Connect();
            
            // Each threshold is unwrapped with .Value, so all four model fields must hold values
            // before a write.
            ElfController.WriteEventThresholds(model.FlowMeterDamagedTemperatureDifferenceThreshold.Value, model.FlowMeterDamagedDuration.Value, model.ByteCountThreshold.Value, model.ReverseVolumeThreshold.Value);
        }

        private void ElfController_EventThresholdsRead(object sender, EventThresholdsReadEventArgs e)
        {
            ElfController.EventThresholdsRead -= ElfController_EventThresholdsRead;
            OnReadParameter(e);
        }

        private void ElfController_EventThresholdsWritten(object sender, ResponseEventArgs e)
        {            
            ElfController.EventThresholdsWritten -= ElfController_EventThresholdsWritten;
            OnWriteParameter(e);
        }
    }
}
