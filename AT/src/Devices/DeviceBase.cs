/*
 * Generic device that turns raw bytes into frames and frames back into bytes. Incoming bytes enter
 * through BeginRead, which runs the subclass's OnBeginRead and then raises DataReceived.
 * DecodeFrame builds a container through CreateDataContainer, stores it in DataContainersDevice
 * and raises FrameReceived. Outgoing containers are kept in DataContainersUser. Their status moves
 * from AddedToSendToDevice to SentToDevice as their encoded bytes pass through OnBeforeSend and
 * out on DataSent, which DataSourceBase.Bind links to a data source's SendData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AT.Core;
using AT.Protocols;

namespace AT.Devices
{
    public abstract class DeviceBase<T, TU>
        : ExceptionObjectBase
            , IDevice<T, TU>
        where TU : FrameHeaderBase
    {
        #region public fields

        /// <summary>
        /// This is set only by the serial-number constructor and stays null with the parameterless
        /// one.
        /// </summary>
        public string SerialNumber;

        #endregion public fields

        #region public methods

        protected DeviceBase(string serialNumber)
        {
            if (serialNumber == null)
                throw new ArgumentNullException("serialNumber");

            SerialNumber = serialNumber;

            DataContainersDevice = new List<DataContainer<T, TU>>();
            DataContainersUser = new List<DataContainer<T, TU>>();
        }

        /// <summary>
        /// Both container lists stay null here, so AddDataToSend and SendData on a container fail,
        /// while Clear and Dispose skip the null lists.
        /// </summary>
        protected DeviceBase()
        { }

        ~DeviceBase()
        {
            Dispose(false);
        }

        public void BeginRead(byte[] dataBytes)
        {
            if (dataBytes == null)
                throw new ArgumentNullException("dataBytes");

            // The subclass handles the bytes before DataReceived subscribers see them.
            OnBeginRead(dataBytes);
            OnDataReceived(dataBytes);
        }

        public void DecodeFrame(byte[] dataBytes)
        {
            if (dataBytes == null)
                throw new ArgumentNullException("dataBytes");
            var dataContainer = this.CreateDataContainer(dataBytes);

            if (dataContainer == null)
                throw new Exception("invalid data container ");

            // The container is tagged ReadFromDevice and kept in DataContainersDevice until Clear
            // or Dispose.
            dataContainer.Status = DataContainerStatus.ReadFromDevice;

            DataContainersDevice.Add(dataContainer);

            OnFrameReceived(dataContainer.Frame);
        }

        public void SendData( DataContainer<T, TU> dataContainer)
        {

            if (dataContainer == null)
                throw new ArgumentNullException("dataContainer");

            if (dataContainer.Frame == null)
                throw new ArgumentNullException("dataContainer.Frame");

            if (dataContainer.Frame.Value == null)
                throw new ArgumentNullException("dataContainer.Frame.Value");

            dataContainer.Status = DataContainerStatus.AddedToSendToDevice;

            // The Contains check stops repeated sends of the same container from adding duplicate
            // entries to the list.
            if (!this.DataContainersUser.Contains(dataContainer))
                this.DataContainersUser.Add(dataContainer);

            // The frame is encoded only once; later sends reuse the cached RawBytes.
            if (dataContainer.Frame.RawBytes == null)
            {
                dataContainer.Frame.EncodeContent();
            }
            this.SendData(this.OnBeforeSend(dataContainer.Frame.RawBytes));
            // If a DataSent handler throws, this line is not reached and the status stays
            // AddedToSendToDevice, so SendUserDefinedData will pick the container up again.
            dataContainer.Status = DataContainerStatus.SentToDevice;
        }

        /// <summary>
        /// This only raises DataSent; the actual write happens in whatever is subscribed, such as
        /// the data source wired by Bind.
        /// </summary>
        public void SendData(byte[]  dataBytes)
        {
            OnDataSent(dataBytes);
        }

        public void AddDataToSend(DataContainer<T, TU> dataContainer)
        {
            if (dataContainer == null)
                throw new ArgumentNullException("dataContainer");

            if (dataContainer.Frame == null)
                throw new ArgumentNullException("dataContainer.Frame");

            if (dataContainer.Frame.Value == null)
                throw new ArgumentNullException("dataContainer.Frame.Value");

            dataContainer.Status = DataContainerStatus.AddedToSendToDevice;


            // Unlike SendData, there is no Contains check here, so a container added twice is
            // listed twice.
            this.DataContainersUser.Add(dataContainer);

            if (dataContainer.Frame.RawBytes == null)
            {
                dataContainer.Frame.EncodeContent();
            }
        }

        public void SendUserDefinedData()
        {
            // The snapshot is taken so that a handler reached through SendData can add to
            // DataContainersUser without breaking a live enumeration of that list.
            var containersToSend =
                DataContainersUser.Where(e => e.Status == DataContainerStatus.AddedToSendToDevice).ToList();

            foreach (var container in containersToSend)
            {
                if (container != null)
                    this.SendData(container);
            }

            // This clears only the local snapshot; sent containers remain in DataContainersUser
            // with status SentToDevice.
            containersToSend.Clear();
        }

        /// <summary>
        /// Each container is disposed before the list is emptied, so a container taken out of
        /// either list is unusable afterward.
        /// </summary>
        public void Clear()
        {
            if (DataContainersDevice != null)
            {
                foreach (var item in DataContainersDevice)
                {
                    if (item != null)
                        item.Dispose();
                }
                DataContainersDevice.Clear();
            }

            if (DataContainersUser != null)
            {
                foreach (var item in DataContainersUser)
                {
                    if (item != null)
                        item.Dispose();
                }
                DataContainersUser.Clear();
            }
        }

        #endregion public methods

        #region protected abstract methods

        protected abstract void OnBeginRead(byte[] dataBytes);

        protected abstract DataContainer<T, TU> CreateDataContainer(byte[] dataBytes);

        #endregion protected abstract methods

        #region protected methods

        /// <summary>
        /// This is an override point for changing the encoded bytes just before DataSent; the
        /// default passes them through unchanged.
        /// </summary>
        protected virtual byte[] OnBeforeSend(byte[] frameData)
        {
            return frameData;
        }

        protected override void Dispose(bool disposing)
        {
            // Containers are disposed only on explicit Dispose, not from the finalizer, where they
            // may already have been finalized.
            if (disposing)
            {
                Clear();
            }
            this.DataContainersDevice = null;
            this.DataContainersUser = null;

            base.Dispose(disposing);

        }

        #endregion protected methods

        #region events

        public event DataEventHandler DataSent;

        private void OnDataSent(byte[] dataBytes)
        {
            // The handler is copied to a local first so that an unsubscribe on another thread
            // between the check and the call cannot leave a null delegate.
            var handler = this.DataSent;
            if (handler != null)
                handler(this, dataBytes);
        }

        public event DataEventHandler DataReceived;

        private void OnDataReceived(byte[] dataBytes)
        {
            var handler = this.DataReceived;
            if (handler != null)
                handler(this, dataBytes);
        }

        public event FrameEventHandler<T, TU> FrameReceived;

        private void OnFrameReceived(FrameBase<T, TU> frame)
        {
            var handler = this.FrameReceived;
            if (handler != null)
                handler(this, frame);
        }

        #endregion events

        #region properties
        public abstract DeviceType DeviceType { get; }

        /// <summary>
        /// This holds containers decoded from incoming bytes; DataContainersUser holds containers
        /// queued or sent by the caller.
        /// </summary>
        public List<DataContainer<T, TU>> DataContainersDevice { get; private set; }
        public List<DataContainer<T, TU>> DataContainersUser { get; private set; }

        #endregion
    }
}
