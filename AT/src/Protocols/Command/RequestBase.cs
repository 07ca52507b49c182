/*
 * Command base whose CommandType is fixed to Request; it can be built from the code alone, from
 * raw bytes or from a decoded value.
 */
namespace AT.Protocols.Command
{
    public abstract class RequestBase<T, TCommandCode> : CommandBase<T, TCommandCode> where TCommandCode : struct
    {
        public override CommandType CommandType => CommandType.Request;

        protected RequestBase(TCommandCode commandCode) : base(commandCode)
        {
        }

        protected RequestBase(byte[] data, TCommandCode commandCode) : base(data, commandCode)
        {
        }

        protected RequestBase(T value, TCommandCode commandCode) : base(value, commandCode)
        {
        }
    }
}
