/*
 * Base for encoded command values tagged with a command code; each constructor hands either
 * nothing, raw bytes or a decoded value to EncodedDataBase and stores the code.
 */
using System;

namespace AT.Protocols.Command
{
    public abstract class CommandBase<T, TCommandCode> : EncodedDataBase<T> where TCommandCode : struct
    {

        public TCommandCode CommandCode { get; protected set; }

        public virtual CommandType CommandType { get; protected set; }

        protected CommandBase(TCommandCode commandCode)
        {
            CommandCode = commandCode;
        }

        protected CommandBase(byte[] data, TCommandCode commandCode) : base(data)
        {
            CommandCode = commandCode;
        }

        protected CommandBase(T value, TCommandCode commandCode) : base(value)
        {
            CommandCode = commandCode;
        }



        /// <summary>
        /// Example: code Read with Value 5 gives "[Read] 5"; a null value gives "[Read] value
        /// empty"; when HasError is set, the exception text replaces the value.
        /// </summary>
        public override string ToString()
        {
            if (!HasError)
            {
                if (Value == null)
                    return $"[{CommandCode}] value empty";
                return $"[{CommandCode}] {Value.ToString()}";
            }
            return $"[{CommandCode}] Error: {Exception.ToString()}";
        }
    }
}
