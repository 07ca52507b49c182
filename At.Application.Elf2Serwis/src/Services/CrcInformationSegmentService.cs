/*
 * Reads the program CRC from the device. Each read attaches a handler for ProgramCrcRead that
 * detaches on the first reply and passes it to OnReadParameter.
 */
using Elf2.Core;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Services
{
    public class CrcInformationSegmentService : BaseService
    {
        public CrcInformationSegmentService(ElfController elfController) : base(elfController)
        {
        }

        private void ElfController_ProgramCrcInformationSegmentRead(object sender, ProgramCrcReadEventArgs e)
        {
            ElfController.ProgramCrcRead -= ElfController_ProgramCrcInformationSegmentRead;
            OnReadParameter(e);
        }

        protected override void OnReadDevice()
        {
            // Removing first prevents a doubled handler, which would forward one reply twice
            // because every subscribed copy runs for a single event.
            ElfController.ProgramCrcRead -= ElfController_ProgramCrcInformationSegmentRead;
            ElfController.ProgramCrcRead += ElfController_ProgramCrcInformationSegmentRead;
            ElfController.ReadCrc();
        }
    }
}
