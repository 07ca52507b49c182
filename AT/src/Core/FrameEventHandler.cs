/*
 * Signature for handlers that receive a decoded frame from a device.
 */
using AT.Protocols;

namespace AT.Core
{
    public delegate void FrameEventHandler<T, TU>(object sender, FrameBase<T, TU> frame) where TU : FrameHeaderBase;
}
