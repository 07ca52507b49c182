/*
 * Reads the device's event list: OnReadDevice attaches a handler, sends the request, and the
 * handler detaches itself and passes the reply to OnReadParameter. Dispose also detaches it, which
 * covers a read whose reply never arrived.
 */
using Elf2.Core;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Services
{
    public class EventService : BaseService
    {
        public EventService(ElfController elfController) : base(elfController)
        {
        }

        public override void Dispose()
        {
            ElfController.EventsRead -= ElfController_EventsRead;
            base.Dispose();
        }

        protected override void OnReadDevice()
        {
            ElfController.EventsRead -= ElfController_EventsRead;
            ElfController.EventsRead += ElfController_EventsRead;
            ElfController.ReadEvents();
        }

        private void ElfController_EventsRead(object sender, EventsReadEventArgs e)
        {
            ElfController.EventsRead -= ElfController_EventsRead;
            OnReadParameter(e);
        }
    }
}
