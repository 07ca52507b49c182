/*
 * Runs a list of transactions against a device in insertion order, then the subclass's OnRun, and
 * gathers every transaction's outcome into one shared procedure result. Run starts two tasks: a
 * watchdog that waits on _waitEvent for the optional procedure timeout, and a worker that runs the
 * transactions, sets the event, waits for the watchdog and then disposes the procedure. The first
 * transaction that does not succeed stops the loop and copies its outcome into the procedure
 * result. Completion is broadcast through the private ProcedureCompleted event; each transaction
 * is subscribed only while it runs, so a timeout or cancellation reaches the transaction in
 * progress.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AT.Core;
using AT.Devices;
using AT.Protocols;

namespace AT.Procedures
{
    /// <summary>
    /// TProcedureResult needs a parameterless constructor because the constructor creates the
    /// result object itself.
    /// </summary>
    public abstract class ProcedureBase<TFrameT, TFrameTU, TProcedureResult> : ExceptionObjectBase
        where TFrameTU : FrameHeaderBase
        where TProcedureResult : ProcedureResult<FrameBase<TFrameT, TFrameTU>>, new()
    {
        protected IDevice _device;
        protected object _mediator;

        protected FrameBase<TFrameT, TFrameTU> _request;
        protected TimeSpan _timeout;
        /// <summary>
        /// Null means no overall limit: Wait returns at once and never reports Timeout.
        /// </summary>
        private TimeSpan? _procedureTimeout;

        private TProcedureResult _procedureResult;

        /// <summary>
        /// Reset at the start of each run and set when the worker finishes or completion is
        /// reported; the watchdog's WaitOne returns early once it is set.
        /// </summary>
        private ManualResetEvent _waitEvent;

        /// <summary>
        /// Makes the check-and-subscribe in TransactionSuccessful atomic with raising
        /// ProcedureCompleted, so a transaction is never added to or removed from the event while
        /// completion is being raised.
        /// </summary>
        private readonly object _transactionLock = new object();
        private List<ITransaction<TransactionCompletedResultBase<FrameBase<TFrameT, TFrameTU>>>> _transactions = new List<ITransaction<TransactionCompletedResultBase<FrameBase<TFrameT, TFrameTU>>>>();

        protected TProcedureResult ProcedureResult => _procedureResult;

        public ProcedureBase(IDevice device, TimeSpan timeout, TimeSpan? procedureTimeout)
        {
            // The result starts as Succeed; the transaction loop and OnRun only go on while it
            // stays Succeed.
            _procedureResult = new TProcedureResult()
            {
                Result = ResultTypes.Succeed
            };

            if (device == null)
                throw new ArgumentNullException($"{nameof(device)}");
            _device = device;
            _timeout = timeout;
            _procedureTimeout = procedureTimeout;
            _waitEvent = new ManualResetEvent(false);
            // Any exception reported through the base exception event marks the result Error,
            // keeps the exception and completes the procedure.
            ExceptionEvent += OnExceptionEvent;
        }
        
        /// <summary>
        /// A mediator is required here; having one makes Run call Bind before the transactions and
        /// OnProcedureCompleted call Unbind afterwards.
        /// </summary>
        public ProcedureBase(IDevice device, object mediator, TimeSpan timeout, TimeSpan? procedureTimeout) : this(device, timeout, procedureTimeout)
        {
            if (mediator == null)
                throw new ArgumentNullException($"{nameof(mediator)}");
            _mediator = mediator;
        }

        public void AddTransactions(params ITransaction<TransactionCompletedResultBase<FrameBase<TFrameT, TFrameTU>>>[] transaction)
        {
            _transactions.AddRange(transaction);
        }

        protected virtual void Bind()
        {

        }

        protected virtual void Unbind()
        {
        }

        private event EventHandler<TransactionCompletedResultBase<FrameBase<TFrameT, TFrameTU>>> TransactionCompleted;

        private event EventHandler<EventArgs> ProcedureCompleted;

        private void OnExceptionEvent(object sender, Exception ex)
        {
            _procedureResult.Result = ResultTypes.Error;
            _procedureResult.Error = ex;
            OnProcedureCompleted();
        }

        protected abstract void OnRun();

        /// <summary>
        /// Both tasks start together. Without a procedure timeout the watchdog ends at once and the
        /// worker's task.Wait does not block.
        /// </summary>
        public Task<TProcedureResult> Run()
        {
            var task = new Task(Wait);
            var procedureTask = new Task<TProcedureResult>(() =>
            {
                if (_mediator != null)
                    Bind();

                try
                {
                    _waitEvent.Reset();
                    // A new list, sized to the transaction count, is created on each run.
                    _procedureResult.TransactionResults = new List<TransactionCompletedResultBase<FrameBase<TFrameT, TFrameTU>>>(_transactions.Count);
                    
                    for (var index = 0; index < _transactions.Count; index++)
                    {
                        var transaction = _transactions[index];
                        if (!TransactionSuccessful(transaction))
                            break;
                    }

                    // The second check is needed because OnRun can change the result, for example
                    // through the exception event; failure paths have already raised completion
                    // themselves.
                    if (_procedureResult.Result == ResultTypes.Succeed)
                        OnRun();
                    if (_procedureResult.Result == ResultTypes.Succeed)
                        OnProcedureCompleted();
                }
                catch (Exception ex)
                {
                    OnExceptionEvent(ex);
                }

                // Setting the event stops the watchdog from reporting a timeout; waiting for the
                // watchdog before Dispose keeps it from touching the disposed event.
                _waitEvent.Set();
                task.Wait();
                Dispose();

                return _procedureResult;
            });
            task.Start();
            procedureTask.Start();
            return procedureTask;
        }

        /// <summary>
        /// Example: with a 5 second procedure timeout and a worker still busy after 5 seconds, the
        /// result becomes Timeout and completion is raised, which the running transaction receives.
        /// </summary>
        private void Wait()
        {
            if (_procedureTimeout != null && !_waitEvent.WaitOne(_procedureTimeout.Value))
            {
                _procedureResult.Result = ResultTypes.Timeout;
                OnProcedureCompleted();
            }
        }

        /// <summary>
        /// An optional argument replaces the whole result. Unbind runs outside the lock.
        /// </summary>
        protected void OnProcedureCompleted(TProcedureResult procedureResult = null)
        {
            lock (_transactionLock)
            {
                if (procedureResult != null)
                   _procedureResult = procedureResult;

                _waitEvent?.Set();

                ProcedureCompleted?.Invoke(this, _procedureResult);
            }
            if (_mediator != null)
                Unbind();
        }

        protected virtual void OnTransactionCompleted(TransactionCompletedResultBase<FrameBase<TFrameT,TFrameTU>> e)
        {
            TransactionCompleted?.Invoke(this, e);
        }

        /// <summary>
        /// Checking the result and subscribing under one lock means no transaction starts once the
        /// procedure has completed, for instance after a timeout.
        /// </summary>
        private bool TransactionSuccessful(ITransaction<TransactionCompletedResultBase<FrameBase<TFrameT,TFrameTU>>> transaction)
        {
            lock (_transactionLock)
            {
                if (_procedureResult.Result != ResultTypes.Succeed)
                    return false;

                ProcedureCompleted += transaction.OnProcedureCompleted;
            }

            var result = transaction.Run();

            lock (_transactionLock)
            {
                ProcedureCompleted -= transaction.OnProcedureCompleted;
            }

            // The transaction's result is recorded and announced before its outcome is judged, so
            // failed transactions appear in TransactionResults too.
            _procedureResult.TransactionResults.Add(result);

            OnTransactionCompleted(result);

            if (result.Result == ResultTypes.Succeed)
                return true;

            // For example, a transaction ending in Timeout makes the procedure Timeout and leaves
            // Error unchanged; only an Error outcome copies the exception.
            _procedureResult.Result = result.Result;
            if (result.Result == ResultTypes.Error)
                _procedureResult.Error = result.Error;

            OnProcedureCompleted();
            return false;
        }

        /// <summary>
        /// Disposes each transaction that implements IDisposable and then drops the list, so the
        /// procedure cannot be run again afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _mediator = null;
            _request = null;

            _waitEvent?.Dispose();
            _waitEvent = null;


            if (_transactions != null)
            {
                foreach (var transaction in _transactions)
                {
                    var disposable = transaction as IDisposable;
                    disposable?.Dispose();
                }
                _transactions.Clear();
            }
            _transactions = null;

            TransactionCompleted = null;
            base.Dispose(disposing);
        }
    }
}
