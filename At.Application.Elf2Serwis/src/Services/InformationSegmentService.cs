/*
 * Reads the device's information segment: a self-removing handler is attached, the request is
 * sent, and the reply is passed to OnReadParameter.
 */
using Elf2.Core;
using Elf2.Core.EventArgs;
using At.Application.Elf2Serwis.Models.FrameEditModels;

namespace At.Application.Elf2Serwis.Services
{
    public class InformationSegmentService : BaseService<InformationSegmentModel, ResponseEventArgs>
    {
        public InformationSegmentService(ElfController elfController) : base(elfController)
        {

        }
        protected override void OnReadDevice()
        {
            ElfController.InformationSegmentRead -= ElfController_InformationSegmentRead;
            ElfController.InformationSegmentRead += ElfController_InformationSegmentRead;
            ElfController.ReadInformationSegment();
        }

        private void ElfController_InformationSegmentRead(object sender, InformationSegmentReadEventArgs e)
        {
            ElfController.InformationSegmentRead -= ElfController_InformationSegmentRead;
            OnReadParameter(e);
        }

        /// <summary>
        /// The segment is only read; a write sends nothing and raises no callback.
        /// </summary>
        protected override void OnWriteDevice(InformationSegmentModel model)
        {
        }
    }
}
