using System;
using System.IO;
using System.Threading;
using At.Application.Core.Manager;
using At.Application.Core.Manager.ApplicationStep;
using At.Application.Model;
using At.Application.Model.Themes;
using Xunit;

namespace Shell.Tests
{
    // DialogManagerBase and Main take WPF types (FrameworkElement, UserControl), which Mono cannot load:
    // no dialog manager and no plug-in can be made here, so the start is followed up to where it needs one.
    public class StartStepsTests
    {
        private class Manager : ApplicationManagerBase
        {
            public override ApplicationInfo ApplicationInfo { get; } = new ApplicationInfo(null, null, null, ThemesTypes.Dark);

            public override void ShutdownApp()
            {
            }

            protected override void OnDispose()
            {
            }
        }

        private static ApplicationSteps WaitWhileRunning(ApplicationStepBase step)
        {
            for (int i = 0; i < 100 && step.State == ApplicationSteps.Progress; i++)
            {
                Thread.Sleep(50);
            }
            return step.State;
        }

        [Fact]
        public void A_new_step_is_created_and_runs_to_its_end()
        {
            var step = new LoginStep();
            Assert.Equal(ApplicationSteps.Created, step.State);

            step.RunStep();

            Assert.Equal(ApplicationSteps.Finish, WaitWhileRunning(step));
        }

        [Fact]
        public void The_start_begins_with_initialization_and_stops_at_its_fatal_error()
        {
            // Without a dialog manager the initialization step fails; the steps after it (the plug-in
            // listing first) must then never run.
            var applications = Path.Combine(Environment.CurrentDirectory, "Application");
            Directory.CreateDirectory(applications);
            var step = new InitializeStep();
            step.RunStep();
            Assert.Equal(ApplicationSteps.FatalError, WaitWhileRunning(step));

            new Manager().Initialize();
            Thread.Sleep(1500);

            Assert.Null(ConntentManagerBase.Current.GetApplicationMains());
            Directory.Delete(applications);
        }
    }
}
