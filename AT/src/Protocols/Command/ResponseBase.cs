/*
 * Command base whose CommandType is fixed to Response, built from the command code alone.
 */
namespace AT.Protocols.Command
{
    public abstract class ResponseBase<T, TCommandCode> : CommandBase<T, TCommandCode>
        where TCommandCode : struct
    {
        public override CommandType CommandType => CommandType.Response;

        public ResponseBase(TCommandCode commandCode) : base(commandCode)
        {
        }
    }
}
