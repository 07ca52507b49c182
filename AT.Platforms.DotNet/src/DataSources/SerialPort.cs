/*
 * Adapts System.IO.Ports.SerialPort to the data-source contract. Properties pass straight through
 * to the wrapped port, the port's DataReceived event feeds OnDataReceived, and SendData writes
 * synchronously before raising OnDataSent. Both directions are logged. The constructor subscribes
 * the receive handler and Dispose removes it, so the two must stay paired.
 */
namespace AT.Platforms.DotNet.DataSources
{
    using System;
    using System.IO.Ports;

    using AT.Core;
    using AT.DataSources;
    using AT.Platforms.DotNet.Exceptions;
    using AT.Utils.Conversions;

    public class SerialPort : DataSourceBase, ISerialPortDataSource
    {
        public SerialPort()
        {
            this.Port = new System.IO.Ports.SerialPort();
            // Goes through the overriding property, so the port's write timeout is 5000 ms before
            // any Open.
            this.WriteTimeout = 5000;
            this.Port.DataReceived += this.SerialPortDataSource_DataReceived;
        }

        public override bool IsOpen
        {
            get
            {
                return this.Port.IsOpen;
            }
        }

        public override int WriteTimeout
        {
            get
            {
                return this.Port.WriteTimeout;
            }

            set
            {
                this.Port.WriteTimeout = value;
            }
        }
        public string PortName
        {
            get
            {
                return this.Port.PortName;
            }
        }

        public bool DtrEnable
        {
            get
            {
                return this.Port.DtrEnable;
            }
            set
            {
                this.Port.DtrEnable = value;
            }
        }

        public bool RtsEnable
        {
            get
            {
                return this.Port.RtsEnable;
            }
            set
            {
                this.Port.RtsEnable = value;
            }
        }

        public override int ReadTimeout
        {
            get
            {
                return this.Port.ReadTimeout;
            }
            set
            {
                this.Port.ReadTimeout = value;
            }
        }

        /// <summary>
        /// Public access is the way to set the port name, baud rate and any other setting not
        /// surfaced here; the instance itself cannot be replaced from outside.
        /// </summary>
        public System.IO.Ports.SerialPort Port { get; private set; }

        /// <summary>
        /// SerialPort raises this event on a secondary thread, not on the caller's thread.
        /// </summary>
        private void SerialPortDataSource_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // The port throws InvalidOperationException when it is closed; swallowing it keeps a
            // close that races with this event from surfacing.
            try
            {
                if (this.Port.BytesToRead > 0)
                {
                    // Takes the buffered count once and reads that many bytes in one call, giving
                    // one OnDataReceived per event.
                    var array = new byte[this.Port.BytesToRead];
                    this.Port.Read(array, 0, array.Length);
                    this.Log(string.Format("- DR - {0}", ArrayExtensions.ToString(array)));

                    this.OnDataReceived(array);
                }

            }
            catch (InvalidOperationException)
            {
            }
        }

        public override void BeginRead()
        {
            // Receiving is event-driven from construction on, so there is no explicit start.
            throw new NotSupportedException();
        }

        public override void SendData(byte[] dataToSend)
        {
            this.Log(string.Format("- DS - {0}", ArrayExtensions.ToString(dataToSend)));

            // Any write failure, including a timeout, is logged and rethrown as
            // SerialPortException with the port name; OnDataSent fires only after a successful
            // write.
            try
            {
                this.Port.Write(dataToSend, 0, dataToSend.Length);
            }
            catch (Exception ex)
            {
                this.Log("Sending data exception: " + ex);
                throw new SerialPortException(this.Port.PortName, ex);
            }

            this.OnDataSent(dataToSend);
        }

        public override void Close()
        {
            this.Port.Close();
        }

        public override void Open()
        {
            this.Port.Open();
        }

        protected override void Dispose(bool disposing)
        {
            // Detaches the handler added in the constructor before base disposal.
            this.Port.DataReceived -= this.SerialPortDataSource_DataReceived;

            base.Dispose(disposing);
        }
    }
}
