/*
 * Exposes a HID device as a data source. Static factories enumerate attached devices, and Open
 * binds to one of them and subscribes to its receive, sent and removal events. SendData splits
 * outgoing bytes into framed chunks. Incoming frames are unwrapped to their payload before
 * OnDataReceived, and the raw frames are also forwarded through OnEncodedDataReceived and
 * OnEncodedDataSent. The bound device is the shared state: Open sets it, Close and device removal
 * clear it, and IsOpen tests it for null.
 */
namespace AT.Platforms.DotNet.DataSources
{
    using System;

    using AT.Core;
    using AT.DataSources;
    using AT.Utils.Conversions;

    using UsbLibrary;

    public class HidDataSource : DataSourceBase
    {
        /// <summary>
        /// Set by Open and cleared by Close or by device removal; SendData uses it directly, so
        /// Open must succeed before sending.
        /// </summary>
        private SpecifiedDevice _specifiedDevice;

        /// <summary>
        /// Known up front when the instance is built by GetAvailableDataSources; otherwise it stays
        /// null until Open resolves it.
        /// </summary>
        private string _interfacePath;

        /// <summary>
        /// Payload bytes per outgoing frame; each frame adds three header bytes, so a full frame is
        /// 63 bytes.
        /// </summary>
        private const byte MaxPacketLength = 60;

        public event DataEventHandler OnEncodedDataReceived;

        public event DataEventHandler OnEncodedDataSent;

        /// <summary>
        /// Raised after the device handlers are detached; the sender passed on is the removed
        /// device, not this source.
        /// </summary>
        public event EventHandler DeviceRemoved;

        public ushort Vid { get; }
        public ushort Pid { get; }
        public string SerialNumber { get; }

        /// <summary>
        /// The device path part goes into SerialNumber, and the interface path is stored so that
        /// Open can skip the lookup.
        /// </summary>
        public static HidDataSource[] GetAvailableDataSources()
        {
            BasicHidDeviceInfo[] availableDevices = HIDDevice.GetAvailableDevices();
            var allSources = new HidDataSource[availableDevices.Length];

            for (int i = 0; i < availableDevices.Length; i++)
            {
                allSources[i] = new HidDataSource(
                    (ushort)availableDevices[i].Vid,
                    (ushort)availableDevices[i].Pid,
                    availableDevices[i].RestOfDevicePath,
                    availableDevices[i].RestOfInterfacePath);
            }

            return allSources;
        }

        /// <summary>
        /// Vid and Pid come from the arguments rather than from each device record.
        /// </summary>
        public static HidDataSource[] GetAvailableDataSources(ushort vid, ushort pid)
        {
            BasicHidDeviceInfo[] availableDevices = HIDDevice.GetAvailableDevices(vid, pid);
            var allSources = new HidDataSource[availableDevices.Length];

            for (int i = 0; i < availableDevices.Length; i++)
            {
                allSources[i] = new HidDataSource(
                    vid,
                    pid,
                    availableDevices[i].RestOfDevicePath,
                    availableDevices[i].RestOfInterfacePath);
            }

            return allSources;
        }

        private HidDataSource(ushort vid, ushort pid, string serialNumber, string interfaceIdentifier)
        {
            Vid = vid;
            Pid = pid;
            SerialNumber = serialNumber;
            _interfacePath = interfaceIdentifier;
        }

        /// <summary>
        /// Leaves the interface path null, so Open looks it up from the three identifiers.
        /// </summary>
        public HidDataSource(ushort vid, ushort pid, string serialNumber)
        {
            Vid = vid;
            Pid = pid;
            SerialNumber = serialNumber;
        }

        public override bool IsOpen
        {
            get
            {
                return _specifiedDevice != null;
            }
        }

        public override int ReadTimeout
        {
            get
            {
                throw new NotSupportedException();
            }

            set
            {
                throw new NotSupportedException();
            }
        }

        public override int WriteTimeout
        {
            get
            {
                throw new NotSupportedException();
            }

            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Does nothing, because reads arrive through the device's receive event once Open has
        /// subscribed.
        /// </summary>
        public override void BeginRead()
        {
        }

        public override void Close()
        {
			_specifiedDevice?.Dispose();
            _specifiedDevice = null;
        }

        public override void Open()
        {
            // Only the public constructor leaves this null; the result is kept, so later calls to
            // Open reuse it.
            if (_interfacePath == null)
            {
                _interfacePath = HIDDevice.GetInterfacePath(Vid, Pid, SerialNumber);
            }

            _specifiedDevice = SpecifiedDevice.FindSpecifiedDevice(Vid, Pid, _interfacePath);

            if (_specifiedDevice == null)
            {
                // Thrown before any handler is attached, which leaves the source closed.
                throw new ArgumentException("Device not found");
            }

            _specifiedDevice.DataRecieved += _specifiedDevice_DataRecieved;
            _specifiedDevice.DataSent += _specifiedDevice_DataSent;
			_specifiedDevice.OnDeviceRemoved += OnDeviceRemoved;
        }

        public override void SendData(byte[] dataToSend)
        {
            if (dataToSend == null)
            {
                return;
            }

            // Example: 130 bytes give chunks at index 0, 60 and 120, of lengths 60, 60 and 10; an
            // empty array sends nothing.
            for (int index = 0; index < dataToSend.Length; index += MaxPacketLength)
            {
                int partLength = index + MaxPacketLength < dataToSend.Length ? MaxPacketLength : dataToSend.Length - index;

                byte[] buffer;
                // When the whole input fits in one chunk it is used as is, without a copy.
                if (dataToSend.Length != partLength)
                {
                    buffer = new byte[partLength];
                    Array.Copy(dataToSend, index, buffer, 0, buffer.Length);
                }
                else
                {
                    buffer = dataToSend;
                }

                // Frame layout: byte 0 holds the chunk length, bytes 1 and 2 stay zero, and the
                // payload starts at byte 3.
                var data = new byte[buffer.Length + 3];

                data[0] = (byte)partLength;
                Array.Copy(buffer, 0, data, 3, buffer.Length);

                _specifiedDevice.SendData(data);
                // Listeners get the unframed chunk, once per frame.
                this.OnDataSent(buffer);
            }
        }

        private void _specifiedDevice_DataRecieved(object sender, DataRecievedEventArgs args)
        {
            // Frames shorter than four bytes cannot hold the header and are dropped silently.
            if (args.data == null || args.data.Length < 4)
            {
                return;
            }

            // The incoming layout differs from the outgoing one: the length is at byte 1 and the
            // payload starts at byte 4. Example: a 64-byte frame allows at most 60 payload bytes,
            // so a length byte of 61 drops the frame.
            byte dataLength = args.data[1];
            if (dataLength > args.data.Length - 4)
            {
                return;
            }

            var data = new byte[dataLength];

            Array.Copy(args.data, 4, data, 0, dataLength);

            OnDataReceived(data);

            if (OnEncodedDataReceived != null)
            {
                // Subscribers get the whole frame, header included.
                OnEncodedDataReceived(this, args.data);
            }
        }

        private void _specifiedDevice_DataSent(object sender, DataSendEventArgs args)
        {
             if (OnEncodedDataSent != null)
            {
                OnEncodedDataSent(this, args.data);
            }
        }

        private void OnDeviceRemoved(object sender, EventArgs e)
        {
            // Detaches from the removed device so that it raises no more events here, and clears
            // the field so IsOpen reports false.
            var device = sender as SpecifiedDevice;
            if (device != null)
            {
				device.OnDeviceRemoved -= OnDeviceRemoved;
                device.DataRecieved -= _specifiedDevice_DataRecieved;
                device.DataSent -= _specifiedDevice_DataSent;
                _specifiedDevice = null;
            }

            var handler = DeviceRemoved;
            if (handler != null)
            {
                handler(sender, e);
            }
        }
    }
}
