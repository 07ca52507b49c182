/*
 * Pairs an optional time stamp with a received frame and a status that starts as Undefined, and
 * disposing the container also disposes the frame.
 */
namespace AT.Devices
{
    public class DataContainer<T, TU> : System.IDisposable where TU : Protocols.FrameHeaderBase
    {
        public System.Nullable<System.DateTimeOffset> Date;
        public Protocols.FrameBase<T, TU> Frame;

        public DataContainer(System.Nullable<System.DateTimeOffset> date, Protocols.FrameBase<T, TU> frame)
        {
            Date = date;
            Frame = frame;
            Status = DataContainerStatus.Undefined;
        }

        public DataContainerStatus Status { get; internal set; }

        protected virtual void Dispose(bool disposing)
        {
            // Only an explicit Dispose reaches the frame, because the finalizer passes false and
            // the frame may already have been finalized.
            if (disposing && Frame != null)
            {
                Frame.Dispose();
            }
        }

        ~DataContainer()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // Explicit disposal has already released the frame, so the finalizer is skipped.
            System.GC.SuppressFinalize(this);
        }

    }
}
