/*
 * Startup step that asks the content manager to initialize and then waits until it reports a
 * current main object.
 */
using System;
using System.Threading.Tasks;

namespace At.Application.Core.Manager.ApplicationStep
{
    public class ListApplicationStep : ApplicationStepBase
    {
        public override string Name => "Wylistowanie wszystkich aplikacji w [Main].dll";

        protected async override Task OnRun()
        {
            try
            {
                ConntentManagerBase.Current.Initialize();

                State = ApplicationSteps.Progress;

                // This polls every 500 ms with no time limit. If `CurrentMain` stays null, the
                // step stays in `Progress` and never finishes. Because it is a do-while, the first
                // check happens only after one delay.
                do
                {
                    await Task.Delay(500);
                }
                while (ConntentManagerBase.Current.CurrentMain == null);


                State = ApplicationSteps.Finish;
            }
            catch (Exception e)
            {
                LoggerManager.Current.ExeptionLogSend(this, e);
                State = ApplicationSteps.FatalError;
            }
        }
    }
}
