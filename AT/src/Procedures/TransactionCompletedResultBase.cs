/*
 * Outcome of one transaction: result, optional error (HasError is true when it is non-null),
 * request and response; EventArgs so it can be raised with events.
 */
using System;

namespace AT.Procedures
{
    public abstract class TransactionCompletedResultBase<T> : EventArgs
    {
        public ResultTypes Result { get; set; }
        public Exception Error { get; set; }
        public bool HasError => Error != null;
        public T Request { get; set; }
        public T Response { get; set; }
    }
}
