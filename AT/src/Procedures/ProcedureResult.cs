/*
 * Outcome of a whole procedure: result, error, request, response and the transaction results in
 * run order; as EventArgs it is passed with ProcedureCompleted.
 */
using System;
using System.Collections.Generic;

namespace AT.Procedures
{
    public class ProcedureResult<T> : EventArgs, IProcedureResult
    {
        public ResultTypes Result { get; set; }
        public Exception Error { get; set; }
        public bool HasError => Error != null;
        public T Request { get; set; }
        public T Response { get; set; }
        public List<TransactionCompletedResultBase<T>> TransactionResults { get; internal set; }
    }
}
