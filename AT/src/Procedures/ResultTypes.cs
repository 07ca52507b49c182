/*
 * Outcome codes for a procedure; Succeed is the default zero value.
 */
namespace AT.Procedures
{
    public enum ResultTypes
    {
        Succeed,
        Timeout,
        ConfirmationTimeout,
        Cancelled,
        Error,
    }
}
