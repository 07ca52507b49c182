/*
 * Gives frame header parts the standard dispose pattern, with both Dispose and the finalizer
 * routing to an overridable Dispose(bool) that does nothing here.
 */
using System;

namespace AT.Protocols
{
    /// <summary>帧头部分</summary>
    public abstract class FrameHeaderBase : IDisposable
    {
        #region Disposable接口相关

        /// <summary>手动释放资源</summary>
        protected virtual void Dispose(bool disposing) { }

        /// <summary>析构函数</summary>
        ~FrameHeaderBase() { Dispose(false); }

        /// <summary>手动释放资源</summary>
        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization after explicit disposal keeps Dispose(false) from running
            // again later.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
