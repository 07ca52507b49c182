/*
 * Reads the four flow transducer characteristics one after another and writes a single
 * characteristic at a time. A read starts with number 0, and each reply is stored in _results. The
 * handler then requests the next number until number 3 arrives or a reply carries an error code.
 * At that point it publishes every stored reply in order. Timeout is raised to four times the base
 * value for a read and reset to the base value by a write.
 */
using Elf2.Core;
using AT.Protocols.Pt012018.Data;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Manager.Interfaces;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using System.Linq;
using System.Threading;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Services
{
    public class FlowTransducerCharacteristicsService : BaseService<FlowTransducerCharacteristicElement, ResponseEventArgs>
    {
        #region [Fields]

        /// <summary>
        /// Null means the base timeout applies.
        /// </summary>
        private uint? _timeout = null;
        /// <summary>
        /// Indexed by characteristic number; slots still null after an early stop are skipped when
        /// the replies are published.
        /// </summary>
        private FlowTransducerCharacteristicsReadEventArgs[] _results;

        #endregion

        #region [Poperty]

        public override uint Timeout => _timeout ?? base.Timeout;

        #endregion

        #region [Constructors]

        public FlowTransducerCharacteristicsService(ElfController elfController) : base(elfController)
        {

        }

        #endregion

        #region [Methods]

        protected override void OnReadDevice()
        {
            ElfController.FlowTransducerCharacteristicsRead -= ElfController_FlowTransducerCharacteristicsRead;
            ElfController.FlowTransducerCharacteristicsRead += ElfController_FlowTransducerCharacteristicsRead;

            // One read needs four request and reply rounds, so the allowed wait is four times the
            // base timeout.
            _timeout = base.Timeout * 4;
            _results = new FlowTransducerCharacteristicsReadEventArgs[4];
            Thread.Sleep((int)(CommunicationManager.Current.SendingInterval));
            ElfController.ReadFlowTransducerCharacteristics(0);            
        }

        protected override void OnWriteDevice(FlowTransducerCharacteristicElement model)
        {
            ElfController.FlowTransducerCharacteristicsWritten -= ElfController_FlowTransducerCharacteristicsWritten;
            ElfController.FlowTransducerCharacteristicsWritten += ElfController_FlowTransducerCharacteristicsWritten;

            Thread.Sleep((int)(CommunicationManager.Current.SendingInterval));
            WriteData(model);                      
        }

        private void WriteData(FlowTransducerCharacteristicElement flowTransducerCharacteristicElement)
        {
            _timeout = null;

            // Each point is converted to a Point of Rev and Volume; the last argument is passed as
            // false.
            ElfController.WriteFlowTransducerCharacteristics(flowTransducerCharacteristicElement.CharacteristicsNumber, flowTransducerCharacteristicElement.LowerTemperature, flowTransducerCharacteristicElement.HigherTemperature, flowTransducerCharacteristicElement.Points.Select(point => new Point(point.Rev, point.Volume)).ToArray(), false);
        }

        #endregion

        #region [Events]

        private void ElfController_FlowTransducerCharacteristicsRead(object sender, FlowTransducerCharacteristicsReadEventArgs e)
        {
            // CharacteristicsNumber is used directly as the array index, so it must stay within 0
            // to 3.
            _results[e.CharacteristicsNumber] = e;

            // For example, an error code on number 1 ends the chain, and only replies 0 and 1 are
            // published.
            if (e.CharacteristicsNumber == 3 || e.ErrorCode != 0)
            {
                ElfController.FlowTransducerCharacteristicsRead -= ElfController_FlowTransducerCharacteristicsRead;

                for (int i = 0; i < _results.Length; i++)
                {
                    if (_results[i] != null)
                    {
                        // Published replies are spaced 200 ms apart.
                        Thread.Sleep(200);
                        OnReadParameter(_results[i]);
                    }
                }
                
            }
            else
            {
                // Waits one sending interval before each further request, as OnReadDevice does
                // before the first one.
                Thread.Sleep((int)(CommunicationManager.Current.SendingInterval));
                ElfController.ReadFlowTransducerCharacteristics((byte)(e.CharacteristicsNumber + 1));
            }
        }

        private void ElfController_FlowTransducerCharacteristicsWritten(object sender, ResponseEventArgs e)
        {
            ElfController.FlowTransducerCharacteristicsWritten -= ElfController_FlowTransducerCharacteristicsWritten;
            
            OnWriteParameter(e);
        }

        #endregion
    }
}
