/*
 * The serial half of DataSourceManager: SetSerialPort makes 007's SerialPort the one link, as
 * SetHost does for TCP, and CloseSerialPort closes it. A close that keeps the port for a later
 * Connect runs on a one-shot timer through CloseSerialPortOnTick, off the caller's thread and under
 * the send lock; a close that removes the port closes it at once.
 */

namespace Elf2.Core.Managers
{
    internal partial class DataSourceManager
    {
        /// <summary>
        /// Keeps the pending close timer reachable until it fires.
        /// </summary>
        AT.Threading.Timer _closeSerialPortTimer;

        /// <summary>
        /// Returns false when disposed or when no port name is given; by then all sources are
        /// already closed and removed. With open false, the port is only prepared for Connect.
        /// </summary>
        internal bool SetSerialPort(string portName, bool open)
        {
            CloseSerialPort(true);
            CloseTcpDataSource(true);
            CloseOtherDataSource(true);

            if (_disposedValue || string.IsNullOrEmpty(portName)) return false;

            var serialPort = new AT.Platforms.DotNet.DataSources.SerialPort();
            serialPort.Port.PortName = portName;
            serialPort.Port.BaudRate = _baudRate;
            serialPort.Port.Parity = _parity;

            serialPort.ExceptionEvent += OnExceptionEvent;
            serialPort.DataReceived += OnDataReceived;

            _serialPort = serialPort;

            return !open || OpenDataSource(serialPort);
        }

        void CloseSerialPort(bool remove)
        {
            var serialPort = _serialPort;
            if (serialPort != null)
            {
                serialPort.ExceptionEvent -= OnExceptionEvent;
                serialPort.DataReceived -= OnDataReceived;

                if (remove)
                {
                    lock (_sendLock)
                    {
                        if (serialPort.IsOpen)
                            serialPort.Close();
                    }
                }
                else if (serialPort.IsOpen)
                {
                    var timer = new AT.Threading.Timer();
                    timer.Tick += CloseSerialPortOnTick;
                    _closeSerialPortTimer = timer;
                    timer.RunOnce(0);
                }
            }

            if (remove)
            {
                _serialPort = null;
            }
        }
    }
}
