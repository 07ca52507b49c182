/*
 * Reads and writes the device's battery settings: type, low-voltage threshold and work time limit.
 * Each read or write attaches one self-removing handler that forwards the device reply to the base
 * class.
 */
using At.Application.Elf2Serwis.Models.FrameEditModels;

using Elf2.Core;
using Elf2.Core.EventArgs;


namespace At.Application.Elf2Serwis.Services
{
    public class BatteryTypeService : BaseService<BatteryTypeModel, ResponseEventArgs>
    {
        /// <summary>
        /// Reset when a write starts and set when its reply arrives, so it tells whether the latest
        /// write was answered.
        /// </summary>
        bool _wasWritten;

        public BatteryTypeService(ElfController elfController) : base(elfController)
        {
        }


        protected override void OnReadDevice()
        {
            ElfController.BatteryTypeRead -= ElfController_BatteryTypeRead;
            ElfController.BatteryTypeRead += ElfController_BatteryTypeRead;
            ElfController.ReadBatteryType();
        }
        protected override void OnWriteDevice(BatteryTypeModel model)
        {
            _wasWritten = false;
            ElfController.BatteryTypeWritten -= ElfController_BatteryTypeWritten;
            ElfController.BatteryTypeWritten += ElfController_BatteryTypeWritten;
            if (!ElfController.IsConnected)
                ElfController.Connect();
            // The connection is opened first if needed; the fourth argument is always false here.
            ElfController.WriteBatteryType(model.BatteryType.Value, model.LowBatteryVoltageThreshold.Value, model.WorkTimeLimit.Value, false);
        }

        private void ElfController_BatteryTypeRead(object sender, BatteryTypeReadEventArgs e)
        {
            // Detaching first means a second reply without a new read is ignored.
            ElfController.BatteryTypeRead -= ElfController_BatteryTypeRead;
            OnReadParameter(e);
        }

        private void ElfController_BatteryTypeWritten(object sender, ResponseEventArgs e)
        {
            _wasWritten = true;
            ElfController.BatteryTypeWritten -= ElfController_BatteryTypeWritten;
            OnWriteParameter(e);
        }
    }
}
