/*
 * Drives application startup as an ordered series of steps on a background task, and shows a
 * fatal-error alert if the series stops on a failed step. OnInitialize starts the worker, which
 * polls the current step every 500 ms. A Created step is run, a finished step is replaced by the
 * next one, and a FatalError step ends the loop. The finally block always calls the completion
 * handler, which looks only at the state of the last step held.
 */
using At.Application.Core.Languages;
using At.Application.Core.Manager.ApplicationStep;
using At.Application.Core.Models;
using At.Application.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace At.Application.Core.Manager
{
    public abstract class ApplicationManagerBase : InitializeBase
    {
        public abstract ApplicationInfo ApplicationInfo { get; }

        /// <summary>
        /// The single instance, set by the constructor; other managers use it to reach
        /// ApplicationInfo and ShutdownApp.
        /// </summary>
        public static ApplicationManagerBase Current { get; private set; }

        private ApplicationStepBase _currentApplicationStep = null;

        /// <summary>
        /// Only one instance may exist: a second construction throws, and Current is set before any
        /// derived constructor body runs.
        /// </summary>
        protected ApplicationManagerBase()
        {
            if (Current != null)
            {
                throw new Exception("DialogManager object can bee one");
            }
            Current = this;
        }
        protected override void OnInitialize()
        {
            Task task = new Task(async () =>
            {
                await _applicationWorker_DoWork();
            }, TaskCreationOptions.LongRunning);
            task.Start();
        }

        public abstract void ShutdownApp();

        private void _applicationWorker_RunWorkerCompleted()
        {
            if (_currentApplicationStep?.State == ApplicationStep.ApplicationSteps.FatalError)
            {
                DialogManagerBase.Current.ShowAlert(LanguageManager.Current.GetString("ApplicationStepsCoreError", false)
                    , LanguageManager.Current.GetString("FatalError", false));
            }            
        }

        private async Task _applicationWorker_DoWork()
        {
            try
            {
                // A stack pops in reverse of the array, so the steps run as InitializeStep,
                // ListApplicationStep, LoginStep, MainStep.
                Stack<ApplicationStepBase> steps = new Stack<ApplicationStepBase>(new ApplicationStepBase[] {
                    new ApplicationStep.MainStep()
                    , new ApplicationStep.LoginStep()
                    ,new ApplicationStep.ListApplicationStep()
                    , new ApplicationStep.InitializeStep() });
                _currentApplicationStep = steps.Pop();
                // Any state other than Created, Finish or FatalError just waits for the next poll.
                while (_currentApplicationStep != null)
                {
                    if (_currentApplicationStep.State == ApplicationStep.ApplicationSteps.Created)
                    {
                        _currentApplicationStep.RunStep();
                    }
                    else if (_currentApplicationStep.State == ApplicationStep.ApplicationSteps.Finish)
                    {
                        // After the last step finishes, the loop ends at once and the completion
                        // handler sees a null step, so no alert is shown.
                        if (!steps.Any())
                        {
                            _currentApplicationStep = null;
                            continue;
                        }
                        _currentApplicationStep = steps.Pop();
                    }
                    else if (_currentApplicationStep.State == ApplicationStep.ApplicationSteps.FatalError)
                    {
                        return;
                    }

                    await Task.Delay(500);
                }
            }
            finally
            {
                _applicationWorker_RunWorkerCompleted();
            }            
        }
    }
}
