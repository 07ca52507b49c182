/*
 * Puts the device into or out of its heat test modes. Execute accepts a model with exactly one of
 * four flags set, calls ConfigController and then dispatches to one of four public methods. Each
 * method queues work on the thread pool. That work subscribes the shared handler to the matching
 * controller event, waits one sending interval and sends the command. If sending fails, it
 * unsubscribes and reports null. Results reach callers only through OnReadParameter, never as
 * return values.
 */
using System;
using System.Linq;
using System.Threading;
using Elf2.Core;
using Elf2.Core.EventArgs;
using At.Application.Elf2Serwis.Models;
using At.Application.Elf2Serwis.Models.SideBarModel;

using At.Application.Elf2Serwis.Manager;

namespace At.Application.Elf2Serwis.Services
{
    public class HeatTestService : BaseService
    {

        public HeatTestService(ElfController elfController) : base(elfController)
        {
        }

        /// <summary>
        /// One handler serves all four commands; it detaches from every event, so whichever reply
        /// arrives first clears all four subscriptions.
        /// </summary>
        private void ElfController_HeatTestModeEntered(object sender, ResponseEventArgs e)
        {
            ElfController.TestVolumeHeatTestModeEntered -= ElfController_HeatTestModeEntered;
            ElfController.TestTemperatureHeatTestModeEntered -= ElfController_HeatTestModeEntered;

            ElfController.TestTemperatureHeatTestModeLeft -= ElfController_HeatTestModeEntered;
            ElfController.HeatTestModeEntered -= ElfController_HeatTestModeEntered;

            OnReadParameter(e);
        }

        /// <summary>
        /// There is nothing to read on request; results come only from the commands that Execute
        /// starts.
        /// </summary>
        protected override void OnReadDevice()
        {
        }

        public void Execute(HeatTestModel model)
        {
            // For example, with EnterHeatTest and EnterHeatTestWithVolume both true the count is
            // 2, and the call throws.
            if ((new[] { model.EnterHeatTest, model.LeaveTestTemperatureHeatTest, model.EnterHeatTestWithVolume, model.EnterTestTemperatureHeatTest }.Count(a => a)) != 1)
                throw new ArgumentOutOfRangeException(nameof(model));

            ConfigController();

            if (model.EnterHeatTest)
            {
                EnterHeatTest();
            }
            else if (model.LeaveTestTemperatureHeatTest)
            {
                LeaveTestTemperatureHeatTestMode();
            }
            else if (model.EnterHeatTestWithVolume)
            {
                // The volume mode is entered only when both Cycles and VolumeDelta have values;
                // otherwise no command is sent.
                if (model.Cycles.HasValue && model.VolumeDelta.HasValue)
                    EnterHeatTestWithVolume(model.Cycles.Value, model.VolumeDelta.Value);
            }
            else if (model.EnterTestTemperatureHeatTest)
            {
                // The temperature mode likewise needs both temperatures to have values.
                if (model.SupplyTemperature.HasValue && model.ReturnTemperature.HasValue) 
                    EnterTestTemperatureHeatTest(model.SupplyTemperature.Value, model.ReturnTemperature.Value);
            }
        }
        
        public void EnterTestTemperatureHeatTest(UInt16 supplyTemperature, UInt16 returnTemperature)
        {
            // The work runs on a pool thread, so this method returns before the command is sent.
            ThreadPool.QueueUserWorkItem(e =>
            {
                ElfController.TestTemperatureHeatTestModeEntered -= ElfController_HeatTestModeEntered;
                ElfController.TestTemperatureHeatTestModeEntered += ElfController_HeatTestModeEntered;
                Thread.Sleep((int)(CommunicationManager.Current.SendingInterval));
                if (!ElfController.EnterTestTemperatureHeatTestMode(supplyTemperature, returnTemperature))
                {
                    ElfController.TestTemperatureHeatTestModeEntered -= ElfController_HeatTestModeEntered;
                    // A null argument tells listeners that the command could not be sent.
                    OnReadParameter(null);
                }
            });
        }

        public void EnterHeatTestWithVolume(byte cycles, byte volumeDelta)
        {
            ThreadPool.QueueUserWorkItem(e =>
            {
                ElfController.TestVolumeHeatTestModeEntered -= ElfController_HeatTestModeEntered;
                ElfController.TestVolumeHeatTestModeEntered += ElfController_HeatTestModeEntered;
                Thread.Sleep((int)(CommunicationManager.Current.SendingInterval));
                if (!ElfController.EnterHeatTestMode(cycles, volumeDelta))
                {
                    ElfController.TestVolumeHeatTestModeEntered -= ElfController_HeatTestModeEntered;
                    OnReadParameter(null);
                }
            });
        }

        public void LeaveTestTemperatureHeatTestMode()
        {
            ThreadPool.QueueUserWorkItem(e =>
            {
                // Leaving the mode reuses the handler that the entry commands use.
                ElfController.TestTemperatureHeatTestModeLeft -= ElfController_HeatTestModeEntered;
                ElfController.TestTemperatureHeatTestModeLeft += ElfController_HeatTestModeEntered;
                Thread.Sleep((int)(CommunicationManager.Current.SendingInterval));
                if (!ElfController.LeaveTestTemperatureHeatTestMode())
                {
                    ElfController.TestTemperatureHeatTestModeLeft -= ElfController_HeatTestModeEntered;
                    OnReadParameter(null);
                }
            });
        }

        public void EnterHeatTest()
        {
            ThreadPool.QueueUserWorkItem(e =>
            {
                ElfController.HeatTestModeEntered -= ElfController_HeatTestModeEntered;
                ElfController.HeatTestModeEntered += ElfController_HeatTestModeEntered;
                Thread.Sleep((int)(CommunicationManager.Current.SendingInterval));
                if (!ElfController.EnterHeatTestMode())
                {
                    ElfController.HeatTestModeEntered -= ElfController_HeatTestModeEntered;
                    OnReadParameter(null);
                }
            });
        }
    }
}
