/*
 * Wraps System.Threading.Timer to raise a Tick event on thread-pool threads, either once after a
 * delay or repeatedly with a period. The inner timer starts disabled, and Stop disables it again.
 */
namespace AT.Threading
{
    using System;
    using System.Threading;

    public class Timer : IDisposable
    {
        private const int Infinite = -1;
        private System.Threading.Timer timer;
        private bool isDisposing;

        public event EventHandler Tick;

        public Timer()
        {
            this.timer = new System.Threading.Timer(this.DoWork, null, Infinite, Infinite);
            this.isDisposing = false;
        }
        
        private void DoWork(object state)
        {
            // Copied to a local so a handler removed between the null check and the call cannot
            // cause a null invocation.
            var tick = this.Tick;
            if (tick != null)
            {
                tick(this, EventArgs.Empty);
            }
        }

        public void RunOnce(int millisecondsDueTime)
        {
            this.timer.Change(millisecondsDueTime, Infinite);
        }

        public void Run(int millisecondsDueTime, int millisecondsPeriod)
        {
            this.timer.Change(millisecondsDueTime, millisecondsPeriod);
        }

        public void Stop()
        {
            this.timer.Change(Infinite, Infinite);
        }

        public void Dispose()
        {
            // Repeated Dispose calls do nothing. After the first one the inner timer is null, so
            // RunOnce, Run and Stop must not be called.
            if (this.isDisposing)
            {
                return;
            }

            this.isDisposing = true;
            this.Stop();
            this.timer.Dispose();
            this.timer = null;
        }
    }
}
