/*
 * Transaction contract; the out parameter makes the result type covariant.
 */
using System;

namespace AT.Procedures
{
    /// <summary>
    /// interface for transaction
    /// </summary>
    public interface ITransaction<out TTransactionCompletedResult> 
    {
        #region methods

       TTransactionCompletedResult Run();

        /// <summary>
        /// This matches the EventHandler signature, so it can be subscribed directly to a
        /// completion event.
        /// </summary>
        void OnProcedureCompleted(object sender, EventArgs e);
        
        #endregion methods

    }
}
