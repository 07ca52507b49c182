/*
 * Reads and writes the device clock. A write combines the model's date and time into a UTC value,
 * shifts it by the model's time zone and sends it with the zone and the automatic time shift flag.
 * A read asks for the clock and forwards the reply. Both paths use a handler that detaches on the
 * first reply.
 */
using At.Application.Elf2Serwis.Models.FrameEditModels;

using Elf2.Core;
using Elf2.Core.EventArgs;

using System;

namespace At.Application.Elf2Serwis.Services
{
    public class DateTimeService : BaseService<DateTimeModel, ResponseEventArgs>
    {
        bool _wasWritten;

        public DateTimeService(ElfController elfController) : base(elfController)
        {
        }

        protected override void OnWriteDevice(DateTimeModel model)
        {
            try
            {
                // Without both a date and a time nothing is sent, and no written event follows.
                if (model.Date.HasValue)
                {
                    if (model.Time.HasValue)
                    {
                        _wasWritten = false;
                        // Seconds are always zero; only the date and the hours and minutes of Time
                        // are kept.
                        var timeToSend = new DateTime(model.Date.Value.Year, model.Date.Value.Month, model.Date.Value.Day, model.Time.Value.Hours, model.Time.Value.Minutes, 0, DateTimeKind.Utc);
                        DateTime result;
                        if (model.TimeZone != 0)
                        {
                            // TimeZone counts quarter hours and is subtracted from the entered
                            // time. Zone 4 is 60 minutes, so 12:30 becomes 11:30; zone -2 moves
                            // 12:30 forward to 13:00.
                            int addMinutes = model.TimeZone * 15;
                            result = timeToSend.AddMinutes(-addMinutes);
                        }
                        else
                        {
                            result = timeToSend;
                        }
                        ElfController.DateTimeWritten -= ElfController_DateTimeWritten;
                        ElfController.DateTimeWritten += ElfController_DateTimeWritten;
                        if (!ElfController.IsConnected)
                            ElfController.Connect();
                        ElfController.WriteDateTime(result, model.TimeZone, model.AutomaticTimeShiftOn);
                    }
                }
            }
            catch (Exception)
            {
                // On any exception the handler attached above is removed so no subscription is
                // left behind, and throw; rethrows with the original stack.
                ElfController.DateTimeWritten -= ElfController_DateTimeWritten;
                throw;
            }
        }
        protected override void OnReadDevice()
        {
            ElfController.DateTimeRead -= ElfController_DateTimeRead;
            ElfController.DateTimeRead += ElfController_DateTimeRead;
            ElfController.ReadDateTime();
        }

        private void ElfController_DateTimeWritten(object sender, ResponseEventArgs e)
        {
            ElfController.DateTimeWritten -= ElfController_DateTimeWritten;
            _wasWritten = true;
            OnWriteParameter(e);
        }

        private void ElfController_DateTimeRead(object sender, DateTimeReadEventArgs e)
        {
            ElfController.DateTimeRead -= ElfController_DateTimeRead;
            OnReadParameter(e);
        }
    }
}
