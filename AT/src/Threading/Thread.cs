/*
 * Runs a delegate once on a long-running task and lets that delegate sleep and reach its
 * cancellation source through thread-static fields. Start takes or creates a
 * CancellationTokenSource and starts ThreadDo. ThreadDo publishes the task and token source to its
 * thread, runs the work with the state given to Start, then clears them. Dispose cancels and
 * disposes the token source, including one that a caller supplied.
 */
namespace AT.Threading
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    public class Thread : IDisposable
    {
        [ThreadStatic]
        static Task _currentTaskThreadStatic;

        [ThreadStatic]
        static CancellationTokenSource _cancellationTokenSourceThreadStatic;

        private CancellationTokenSource _cancellationTokenSource;
        private int _started;
        private object _state;
        private Action<object> _doWork;

        public static CancellationTokenSource CurrentThreadCancellationTokenSource
        {
            get { return _cancellationTokenSourceThreadStatic; }
        }

        /// <summary>
        /// Waits on the caller's own task, which cannot finish while its body is waiting. The call
        /// therefore returns after the timeout or, when token is canceled, at once through the
        /// swallowed OperationCanceledException.
        /// </summary>
        public static void Sleep(int milisecondsTimeout, CancellationToken token)
        {
            var currentTask = _currentTaskThreadStatic;

            // This field is set only inside ThreadDo, so calls from any other code throw.
            if (currentTask == null)
            {
                throw new InvalidOperationException(string.Format("Method {0}.{1} can't be invoked from outside {2}.",
                    typeof(Thread).FullName, "Sleep", typeof(Thread).FullName));
            }

            try
            {
                Task.WaitAny(new Task[] {currentTask}, milisecondsTimeout, token);
            }
            catch (OperationCanceledException)
            {
            }
        }

        public static void Sleep(int milisecondsTimeout)
        {
            // A token created with false can never be canceled, so this waits the full timeout.
            Sleep(milisecondsTimeout, new CancellationToken(false));
        }

        public Thread(Action<object> doWork)
        {
            if (doWork == null)
            {
                throw new ArgumentNullException("doWork");
            }
            _doWork = doWork;
        }

        internal bool IsDisposed { get; private set; }

        public void Start(object state)
        {
            this.Start(state, null);
        }

        public void Start(object state, CancellationTokenSource cancellationTokenSource)
        {
            if (this.IsDisposed)
            {
                throw new ObjectDisposedException(this.GetType().Name);
            }

            // Atomically flips _started from 0 to 1, so only the first Start on an instance
            // proceeds, even across threads.
            if (Interlocked.CompareExchange(ref _started, 1, 0) == 1)
            {
                throw new InvalidOperationException("Can't run Start method twice");
            }
            _state = state;

            // The task reference is not known until StartNew returns, so it is passed in a box
            // that is filled in afterwards.
            var taskBoxed = new TaskBoxed();

            _cancellationTokenSource = cancellationTokenSource ?? new CancellationTokenSource();

            taskBoxed.Task = Task.Factory.StartNew(this.ThreadDo, taskBoxed, _cancellationTokenSource.Token,
                TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        void ThreadDo(object currentTaskBoxed)
        {
            try
            {
                _currentTaskThreadStatic = ((TaskBoxed)currentTaskBoxed).Task;
                _cancellationTokenSourceThreadStatic = _cancellationTokenSource;
                var state = _state;
                // Cleared so the instance stops holding the state once the work has it.
                _state = null;

                _doWork?.Invoke(state);
            }
            finally
            {
                // Reset in finally so the thread-static fields are cleared even when the work
                // throws.
                _currentTaskThreadStatic = null;
                _cancellationTokenSourceThreadStatic = null;
            }
        }

        public bool IsBackground
        {
            get { return true; }
        }

        public void Dispose()
        {
            this.IsDisposed = true;
            var cancellationSource = _cancellationTokenSource;
            if (cancellationSource != null)
            {
                cancellationSource.Cancel();
                cancellationSource.Dispose();
            }
            _state = null;
            _doWork = null;
        }

        private class TaskBoxed
        {
            public Task Task;
        }
    }
}
