/*
 * Reads and writes the device's archive configuration, sending the five archive timing values from
 * an ArchivesConfigModel. Each read or write attaches a handler that detaches itself on the first
 * reply and forwards it to OnReadParameter or OnWriteParameter.
 */
using At.Application.Elf2Serwis.Models.FrameEditModels;

using Elf2.Core;
using Elf2.Core.EventArgs;


namespace At.Application.Elf2Serwis.Services
{
    public class ArchivesConfigService : BaseService<ArchivesConfigModel, ResponseEventArgs>
    {
        /// <summary>
        /// False from the start of a write until the device's write reply arrives; it is set only
        /// by OnWriteDevice and the written handler.
        /// </summary>
        bool _wasWritten;

        public ArchivesConfigService(ElfController elfController) : base(elfController)
        {
        }

        protected override void OnReadDevice()
        {
            ElfController.ArchiveConfigurationRead -= ElfController_ArchiveConfigurationRead;
            ElfController.ArchiveConfigurationRead += ElfController_ArchiveConfigurationRead;
            ElfController.ReadArchiveConfiguration();
        }
        protected override void OnWriteDevice(ArchivesConfigModel model)
        {
            _wasWritten = false;
            ElfController.ArchiveConfigurationWritten -= ElfController_ArchiveConfigurationWritten;
            ElfController.ArchiveConfigurationWritten += ElfController_ArchiveConfigurationWritten;
            // The connection is opened on demand only for writes; reads call the controller
            // without this check.
            if (!ElfController.IsConnected)
                ElfController.Connect();
            ElfController.WriteArchiveConfiguration(model.MinuteArchiveCycle.Value, model.HourArchiveMinute.Value, model.DayArchiveHour.Value, model.MonthArchiveDay.Value, model.YearArchiveMonth.Value);
        }

        private void ElfController_ArchiveConfigurationRead(object sender, ArchiveConfigurationReadEventArgs e)
        {
            ElfController.ArchiveConfigurationRead -= ElfController_ArchiveConfigurationRead;


            OnReadParameter(e);
        }

        private void ElfController_ArchiveConfigurationWritten(object sender, ResponseEventArgs e)
        {
            // Set before the handler detaches and forwards, so it is already true when
            // OnWriteParameter runs.
            _wasWritten = true;
            ElfController.ArchiveConfigurationWritten -= ElfController_ArchiveConfigurationWritten;
            OnWriteParameter(e);
        }
    }
}
