/*
 * Base for byte transports such as serial ports; it raises DataReceived and DataSent for
 * subclasses and can be wired to a device. After Bind, bytes the device emits through its DataSent
 * are written out by this source's SendData, and bytes this source receives go into the device's
 * BeginRead.
 */
using AT.Core;
using AT.Devices;
using AT.Protocols;

namespace AT.DataSources
{
    public abstract class DataSourceBase : ExceptionObjectBase, IDataSource
    {
        #region public methods

        public abstract bool IsOpen { get; }

        public abstract int WriteTimeout { get; set; }

        /// <summary>
        /// ReadTimeout is declared here but not in IDataSource, so code holding only the interface
        /// cannot reach it.
        /// </summary>
        public abstract int ReadTimeout { get; set; }

        public abstract void BeginRead();

        public abstract void Close();

        public abstract void Open();

        public abstract void SendData(byte[] dataToSend);

        public event DataEventHandler DataReceived;


        public event DataEventHandler DataSent;

        /// <summary>
        /// Each call adds two more handlers and none are ever removed, so binding the same pair
        /// twice sends and reads every chunk twice.
        /// </summary>
        public void Bind<T, TU>(DeviceBase<T, TU> device) where TU : FrameHeaderBase
        {
            device.DataSent += (sender, data) =>
                                   {
                                       SendData(data);
                                   };

            this.DataReceived += (sender, data) =>
                                     {
                                         device.BeginRead(data);
                                     };
        }

        #endregion public methods

        #region protected methods

        protected virtual void OnDataReceived(byte[] receivedData)
        {
            if (DataReceived != null)
                DataReceived(this, receivedData);
        }

        protected virtual void OnDataSent(byte[] dataToSend)
        {
            if (DataSent != null) DataSent(this, dataToSend);
        }

        /// <summary>
        /// This clears only this source's own events; the handler that Bind attached to
        /// device.DataSent stays there.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.DataSent = null;
            this.DataReceived = null;
            base.Dispose(disposing);
        }

        #endregion protected methods
    }
}
