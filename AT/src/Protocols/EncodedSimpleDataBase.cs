/*
 * Keeps an encoded byte array and moves between it and a derived type's content through the
 * abstract OnDecode and OnEncode hooks. Both paths call OnExceptionEvent with null first and with
 * any caught exception afterwards, so failures are reported there instead of thrown.
 */
namespace AT.Protocols
{
    using AT.Core;
    using System;
    using System.Diagnostics;

    public abstract class EncodedSimpleDataBase : ExceptionObjectBase
    {
        protected EncodedSimpleDataBase(){}
        /// <summary>
        /// OnDecode runs from this base constructor, before the derived constructor body sets its
        /// fields.
        /// </summary>
        protected EncodedSimpleDataBase(byte[] encodedData)
        {
            this.DecodeRawBytes(encodedData);
        }
        
        public byte[] RawBytes { get; protected set; }

        protected override void Dispose(bool disposing)
        {
            this.RawBytes = null;
        }

        [DebuggerStepThrough]
        public void DecodeRawBytes(byte[] encodedData)
        {
            try
            {
                this.OnExceptionEvent(null);
                // Stored before OnDecode runs, so RawBytes keeps the input even when decoding
                // throws.
                this.RawBytes = encodedData;
                this.OnDecode(encodedData);
            }
            catch (Exception e)
            {
                this.OnExceptionEvent(e);
            }
        }
        protected abstract void OnDecode(byte[] encodedData);

        [DebuggerStepThrough]
        public void EncodeContent()
        {
            try
            {
                this.OnExceptionEvent(null);
                this.RawBytes = this.OnEncode();
            }
            catch (Exception e)
            {
                this.OnExceptionEvent(e);
            }
        }
        protected abstract byte[] OnEncode();
    }
}
