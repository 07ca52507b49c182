/*
 * Reads and writes the device's event mask settings (LCD error mask, work-with-error mask and the
 * two low-temperature energy flags) through the shared controller. Each request attaches a
 * one-shot handler that detaches itself when the reply arrives and hands it to the base service's
 * OnReadParameter or OnWriteParameter. The write first connects the controller if it is not
 * connected, then sends the request and returns without waiting for the reply.
 */
using At.Application.Elf2Serwis.Models.FrameEditModels;
using Elf2.Core;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Services
{
    public class ReadWriteEventMaskService : BaseService<EventMaskModel, ResponseEventArgs>
    {
        public ReadWriteEventMaskService(ElfController elfController) : base(elfController)
        {
        }

        protected override void OnReadDevice()
        {
            ElfController.EventMaskRead -= ElfController_EventMaskRead;
            ElfController.EventMaskRead += ElfController_EventMaskRead;
            ElfController.ReadEventMask();
        }

        protected override void OnWriteDevice(EventMaskModel model)
        {
            ElfController.EventMaskWritten -= ElfController_EventMaskWritten;
            ElfController.EventMaskWritten += ElfController_EventMaskWritten;
            if (!ElfController.IsConnected)
                ElfController.Connect();

            ElfController.WriteEventMask(model.LcdErrorMask, model.WorkWithErrorMask, model.EnergyIsCountedWhenTemperatureIsTooLow, model.WorkWithEnergyMeasurementErrorWhenTemperatureIsTooLow, false);
        }

        private void ElfController_EventMaskRead(object sender, EventMaskReadEventArgs e)
        {
            ElfController.EventMaskRead -= ElfController_EventMaskRead;
            OnReadParameter(e);
        }

        private void ElfController_EventMaskWritten(object sender, ResponseEventArgs e)
        {
            ElfController.EventMaskWritten -= ElfController_EventMaskWritten;
            OnWriteParameter(e);
        }
    }
}
