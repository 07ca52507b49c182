/*
 * Adds a disposable Content member to an encoded data type and disposes it along with the frame.
 */
namespace AT.Protocols
{
    using System;

    public abstract class FrameBase<TValue, TContent> : EncodedDataBase<TValue> where TContent : IDisposable
    {
        public TContent Content;

        protected FrameBase()
        {
        }
        
        protected FrameBase(byte[] dataBytes) : base(dataBytes)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // Content is disposed only when disposing is true, and before the base class does its
            // own cleanup.
            if(disposing && this.Content != null)
            {
                this.Content.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
