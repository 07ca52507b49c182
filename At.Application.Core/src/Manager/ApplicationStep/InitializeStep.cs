/*
 * Startup step that reads each core singleton once, so any failure in producing them is logged and
 * marks the step as a fatal error.
 */
using System;
using System.Threading.Tasks;

namespace At.Application.Core.Manager.ApplicationStep
{
    public class InitializeStep : ApplicationStepBase
    {
        public override string Name => "Inicjalizacja apliacji";

        protected async override Task OnRun()
        {
            try
            {
                // Each `ToString` result is thrown away; only the reads of the `Current`
                // properties matter. A throw from any of them skips the rest and sets `FatalError`
                // instead of `Finish`.
                var key = Languages.LanguageManager.Current.ToString();

                key = DialogManagerBase.Current.ToString();

                key = LoggerManager.Current.ToString();

                key = ApplicationSettings.Current.ToString();

                State = ApplicationSteps.Finish;
            }
            catch (Exception e)
            {
                LoggerManager.Current.ExeptionLogSend(this, e);
                State = ApplicationSteps.FatalError;
            }

            await Task.CompletedTask;
        }
    }
}
