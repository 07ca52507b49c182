/*
 * Defines the lifecycle states of a startup step and a base class that marks the step as in
 * progress and runs its work on the thread pool.
 */
using System.Threading.Tasks;

namespace At.Application.Core.Manager.ApplicationStep
{
    public enum ApplicationSteps
    {
        Created,
        Waiting,
        Progress,
        Finish,
        FatalError
    }

    public abstract class ApplicationStepBase
    {
        public abstract string Name { get; }

        public ApplicationSteps State { get; protected set; }

        public void RunStep()
        {
            State = ApplicationSteps.Progress;
            // `RunStep` returns at once without awaiting. A fault that escapes `OnRun` is only
            // logged by the continuation, and `State` stays at `Progress`.
            Task.Run(OnRun).ContinueWith((t) => LoggerManager.Current.ExeptionLogSend(this, t.Exception), TaskContinuationOptions.OnlyOnFaulted);
        }

        protected abstract Task OnRun();
    }
}
