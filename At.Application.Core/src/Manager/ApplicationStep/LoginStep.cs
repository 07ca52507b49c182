/*
 * Startup step that sets its state to `Finish` at once and does no other work.
 */
using System;
using System.Threading.Tasks;

namespace At.Application.Core.Manager.ApplicationStep
{
    public class LoginStep : ApplicationStepBase
    {
        public override string Name => "Logowanie użytkownika";

        protected async override Task OnRun()
        {
            State = ApplicationSteps.Finish;
            await Task.CompletedTask;
        }
    }
}
