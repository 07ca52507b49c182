/*
 * Runs a query on a thread-pool thread and reports its value or its exception as a
 * ServiceInvokerResult through the Completed event. InvokeAndWait makes this a blocking call by
 * waiting on a handler it attaches for a single run. After Dispose, Invoke throws
 * ObjectDisposedException.
 */
using At.Application.Core.Languages;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace At.Application.Core.Services
{
    internal class ServiceInvoker<T> : IDisposable
    {
        public delegate void OperationCompleted(object sender, ServiceInvokerResult<T> invokerResult);

        private Func<T> _query;
        private bool _isDisposed;


        public event OperationCompleted Completed;

        public ServiceInvoker(Func<T> query)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }
            _query = query;
        }

        private ServiceInvokerResult<T> Run()
        {
            // The handler is attached before Invoke so that a fast query cannot complete before
            // anyone is listening; any other Completed subscribers also receive this result.
            ManualResetEvent waitHandle = new ManualResetEvent(false);
            ServiceInvokerResult<T> result = null;
            OperationCompleted onCompleted = delegate (object s, ServiceInvokerResult<T> e)
            {
                result = e;
                waitHandle.Set();
            };
            Completed += onCompleted;
            Invoke();
            waitHandle.WaitOne();
            Completed -= onCompleted;
            waitHandle.Dispose();
            return result;
        }
        public void Invoke()
        {
            if (_isDisposed)
            {
                throw new ObjectDisposedException("ServiceInvoker");
            }
            T localResult = default(T);
            Exception localException = null;
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    localResult = _query.Invoke();
                }
                catch (Exception e)
                {
                    localException = e;
                }
                finally
                {

                    // Built in finally, so Completed fires once per Invoke whether the query
                    // returned or threw; on error the result is default(T).
                    ServiceInvokerResult<T> handler = new ServiceInvokerResult<T>(localResult, localException);
                    this.Completed?.Invoke(this, handler);
                }
            });
        }

        public ServiceInvokerResult<T> InvokeAndWait()
        {
            Func<ServiceInvokerResult<T>> action = () => Run();
            // Task.Run puts the wait on a pool thread, but .Result still blocks the caller until
            // the query finishes.
            return Task.Run(action).Result;

        }

        public void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }
            _isDisposed = true;
            Completed = null;
            _query = null;
        }
    }
}
