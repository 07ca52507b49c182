/*
 * Carries out one request/response exchange with a device. When the device is a DeviceBase, the
 * constructor subscribes to its FrameReceived, and each non-null frame goes to GetResponse
 * together with the stored request. A subclass sends from OnRun through SendRequest and reports
 * its outcome through OnTransactionCompleted, which stores the result that Run returns. Run is
 * synchronous and returns whatever result has been stored by the time OnRun returns. When the
 * procedure completes with Timeout the transaction disposes itself; with Cancelled it calls
 * Cancel.
 */
using System;
using AT.Core;
using AT.Devices;
using AT.Protocols;

namespace AT.Procedures
{
    public abstract class TransactionBase<TFrameT, TFrameTU, TTransactionCompletedResult> : ExceptionObjectBase,
        ITransaction<TTransactionCompletedResult>
        where TFrameTU : FrameHeaderBase
        where TTransactionCompletedResult : TransactionCompletedResultBase<FrameBase<TFrameT, TFrameTU>>
    {
        private IDevice _frameSource;

        private TTransactionCompletedResult _transactionResult;

        public FrameBase<TFrameT, TFrameTU> Request { get; private set; }

        protected event EventHandler<TTransactionCompletedResult> TransactionCompleted;

        protected TransactionBase(IDevice frameSource, FrameBase<TFrameT, TFrameTU> request)
        {
            if (frameSource == null)
                throw new ArgumentNullException($"{nameof(frameSource)}");
            if (request == null)
                throw new ArgumentNullException($"{nameof(request)}");
            _frameSource = frameSource;
            Request = request;
            var frameSource2 = _frameSource as DeviceBase<TFrameT, TFrameTU>;
            if (frameSource2 != null)
                frameSource2.FrameReceived += _frameSource_FrameReceived;
        }

        private void _frameSource_FrameReceived(object sender, FrameBase<TFrameT, TFrameTU> data)
        {
            OnDataReceived(data);
        }

        protected abstract FrameBase<TFrameT, TFrameTU> GetResponse(FrameBase<TFrameT, TFrameTU> response, FrameBase<TFrameT, TFrameTU> request);

        private void OnDataReceived(FrameBase<TFrameT, TFrameTU> response)
        {
            // Null frames are ignored.
            if (response == null)
                return;
            
            // GetResponse's return value is discarded, so a subclass must record its outcome
            // itself through OnTransactionCompleted.
            GetResponse(response, Request);
        }

        protected void SendRequest()
        {
            var request = Request;
            if (request == null)
            {
                throw new Exception("Request is empty");
            }

            // A DeviceBase receives a timestamped container holding the frame; any other device
            // gets raw bytes, and the frame is encoded only when RawBytes is still unset.
            var deviceBase = _frameSource as DeviceBase<TFrameT, TFrameTU>;
            if (deviceBase != null)
            {
                deviceBase.SendData(
                    new DataContainer<TFrameT, TFrameTU>(DateTimeOffset.Now, request));
            }
            else
            {
                if (request.RawBytes == null)
                    request.EncodeContent();
                _frameSource.SendData(request.RawBytes);
            }
        }

        protected abstract void OnRun();

        public TTransactionCompletedResult Run()
        {
            try
            {
                OnRun();
            }
            catch (Exception ex)
            {
                OnExceptionEvent(ex);
            }
            // Null if nothing was passed to OnTransactionCompleted during this run.
            return _transactionResult;
        }

        void ITransaction<TTransactionCompletedResult>.OnProcedureCompleted(object sender, System.EventArgs e)
        {
            // Args that are not an IProcedureResult are ignored, as are the Succeed and Error
            // outcomes.
            var procedureResult = e as IProcedureResult;
            if (procedureResult != null)
            {
                switch (procedureResult.Result)
                {
                    case ResultTypes.Timeout:
                        Cancel(false);
                        break;
                    case ResultTypes.Cancelled:
                        Cancel();
                        break;
                }
            }
        }

        protected abstract void Cancel();

        /// <summary>
        /// True defers to the subclass's Cancel; false disposes, which unsubscribes from the device
        /// and clears the request.
        /// </summary>
        protected internal virtual void Cancel(bool raiseTransactionCompletedEvent)
        {
            if (raiseTransactionCompletedEvent)
                Cancel();
            else
                Dispose();
        }

        protected virtual void OnTransactionCompleted(TTransactionCompletedResult result)
        {
            _transactionResult = result;
            // A null result is still stored, but the event is raised only for a non-null one.
            if (TransactionCompleted != null && result != null)
                TransactionCompleted(this, result);
        }

        /// <summary>
        /// Unsubscribing from FrameReceived stops frames from reaching GetResponse after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_frameSource != null)
            {
                var frameSource = _frameSource as DeviceBase<TFrameT, TFrameTU>;
                if (frameSource != null) 
                    frameSource.FrameReceived -= _frameSource_FrameReceived;
                _frameSource = null;
            }


            Request = null;
            TransactionCompleted = null;
        }
    }
}
