/*
 * Startup step that tells the content manager to display its current main object, with short
 * pauses before and after, and records the outcome in `State`.
 */
using System;
using System.Threading.Tasks;

namespace At.Application.Core.Manager.ApplicationStep
{
    public class MainStep : ApplicationStepBase
    {
        public override string Name => "Obsługa zewnętrze aplikacji Main.dll";

        protected async override Task OnRun()
        {
            // This check sits outside the try block. A null `CurrentMain` therefore faults the
            // task instead of setting `FatalError`. `RunStep`'s continuation logs it, and `State`
            // stays at `Progress`.
            if (ConntentManagerBase.Current.CurrentMain == null)
            {
                throw new ArgumentNullException(nameof(ConntentManagerBase.Current.CurrentMain));
            }
            else
            {
                try
                {
                    State = ApplicationSteps.Progress;
                    await Task.Delay(100);

                    ConntentManagerBase.Current.DisplayCurrentMain();

                    await Task.Delay(1000);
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
}
