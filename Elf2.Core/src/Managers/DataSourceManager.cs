/*
 * Manages one link at a time (a serial port, a TCP endpoint or an injected IDataSource), sends
 * protocol frames over it and turns incoming bytes into decoded frames. SetHost and SetDataSource
 * first call the close methods for all three sources with remove set, and Connect then opens the
 * first source that is set. Received bytes go from OnDataReceived into a RawFrameFinder, whose
 * FrameFound handler decodes a Frame on a task and raises FrameReceived. In USB module mode,
 * SendData queues the frame and raises the break state. The queue is flushed when a single 0xFF
 * byte arrives, or when a 300 ms timer fires while the break is still set. Both directions are
 * reported through LogData, raised with BeginInvoke and completed in EndInvoke.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using AT.Core;
using AT.DataSources;
using AT.Platforms.DotNet.DataSources;
using AT.Protocols.Command;
using AT.Protocols.Pt012018;
using AT.Utils.Conversions;
using Elf2.Core.EventArgs;
using Frame = AT.Protocols.Pt012018.Frame;

namespace Elf2.Core.Managers
{
    /// <summary>
    ///  Zarządza nadawaniem i odbieraniem.
    /// </summary>
    internal partial class DataSourceManager : IDisposable, ILog
    {
        #region ILog

        /// <summary>
        /// Raised through delegate BeginInvoke, which accepts only a single-target delegate, so at
        /// most one handler may be attached.
        /// </summary>
        public event EventHandler<LogEventArgs> LogData;

        #endregion

        /// <summary>
        /// Raised asynchronously in the same way as LogData, so the one-handler rule applies here
        /// too; it is raised even for frames that failed to decode.
        /// </summary>
        public event FrameEventHandler<CommandBase<object, CommandCodes>, Header> FrameReceived;

        internal int Timeout { get; set; } = 10000;

        /// <summary>
        /// Raw frames waiting for the USB module. SendData fills it and SendQueuedData drains it,
        /// both locking on the queue itself.
        /// </summary>
        readonly Queue<byte[]> _serialPortQueue = new Queue<byte[]>();
        /// <summary>
        /// Serialises every write to any source, and closing the serial port in
        /// CloseSerialPortOnTick, so a close never lands in the middle of a write.
        /// </summary>
        readonly object _sendLock = new object();
        /// <summary>
        /// Keeps the USB module's one-shot flush timer reachable until it fires.
        /// </summary>
        System.Threading.Timer _txLineLowTimer;

        AT.Platforms.DotNet.DataSources.SerialPort _serialPort;
        TcpDataSource _tcpDataSource;
        IDataSource _otherDataSource;

        string _host;
        int _port;

        int _baudRate = 9600;
        Parity _parity = Parity.Even;

        internal int BaudRate
        {
            get { return _baudRate; }
            set
            {
                _baudRate = value;
                // A new rate reaches the port only while it is closed; on an open port the value
                // is just stored in the field.
                if (_serialPort != null && !_serialPort.IsOpen) _serialPort.Port.BaudRate = value;
            }
        }

        internal Parity Parity
        {
            get { return _parity; }
            set
            {
                _parity = value;
                // Same rule as BaudRate: an open port keeps its current parity.
                if (_serialPort != null && !_serialPort.IsOpen) _serialPort.Port.Parity = value;
            }
        }

        internal bool IsUsbModule { get; set; }

        /// <summary>
        /// Set by SetHost once the host parses and cleared by CloseTcpDataSource(true); while set,
        /// SendData and OpenDataSource(TcpDataSource) reconnect to _host and _port.
        /// </summary>
        bool _isInTcpMode;
        bool _disposedValue;
        /// <summary>
        /// Replaced before every serial send and after any frame with an error, discarding buffered
        /// partial bytes; the FrameFound handler moves with it so only the current finder raises
        /// frames.
        /// </summary>
        RawFrameFinder _rawFrameFinder = new RawFrameFinder();

        public DataSourceManager()
        {
            _rawFrameFinder.FrameFound += FrameFound;
        }

        /// <summary>
        /// Returns false when disposed or when host is not an IP literal (no name lookup is done);
        /// by then all sources are already closed and removed. With open false, only host and port
        /// are stored for later reconnects. Handlers are attached only after Open and BeginRead
        /// succeed; on SocketException it returns false with _tcpDataSource left null but TCP mode
        /// still set.
        /// </summary>
        internal bool SetHost(string host, int port, bool open)
        {
            CloseSerialPort(true);
            CloseTcpDataSource(true);
            CloseOtherDataSource(true);

            if (_disposedValue) return false;

            IPAddress ipAddress;
            if (!IPAddress.TryParse(host, out ipAddress)) return false;

            _isInTcpMode = true;

            _host = host;
            _port = port;

            if (open)
            {
                var dataSource = new TcpDataSource(ipAddress, port);

                try
                {
                    dataSource.Open();
                    dataSource.BeginRead();
                }
                catch (SocketException)
                {
                    return false;
                }

                dataSource.ExceptionEvent += OnExceptionEvent;
                dataSource.DataReceived += OnDataReceived;

                _tcpDataSource = dataSource;
            }

            return true;
        }

        /// <summary>
        /// Only stores the source; Connect opens it and attaches the receive and exception
        /// handlers.
        /// </summary>
        internal void SetDataSource(IDataSource dataSource)
        {
            CloseSerialPort(true);
            CloseTcpDataSource(true);
            CloseOtherDataSource(true);

            if (_disposedValue) return;

            _otherDataSource = dataSource;
        }

        internal bool Connect()
        {
            // Overloads are chosen by static type: the TCP field goes to the TcpDataSource
            // overload, the others to the IDataSource one. Evaluation short-circuits, so the first
            // source that opens wins.
            return (OpenDataSource(_serialPort) || OpenDataSource(_tcpDataSource) || OpenDataSource(_otherDataSource));
        }

        internal void Disconnect()
        {
            Disconnect(false);
        }

        /// <summary>
        /// Only the serial and TCP links are checked; an injected source never counts as connected
        /// here.
        /// </summary>
        internal bool GetIsConnected()
        {
            return (_serialPort != null && _serialPort.IsOpen)
                   || (_tcpDataSource != null && _tcpDataSource.TcpClient != null
                       && _tcpDataSource.TcpClient.Client != null && _tcpDataSource.TcpClient.Connected);
        }

        /// <summary>
        /// Writes the frame to every configured target (serial, TCP, injected source), returns true
        /// if any took it, and logs the frame once. An IOException on the serial port logs the
        /// error and returns false at once, skipping the other targets.
        /// </summary>
        internal bool SendData(Frame frame)
        {
            if (frame.RawBytes == null) frame.EncodeContent();

            if (frame.RawBytes == null) return false;

            var result = false;

            var serialPort = _serialPort;
            if (serialPort != null)
            {
                lock (_sendLock)
                {
                    try
                    {
                        // A fresh finder per send means reply parsing starts from an empty buffer.
                        if (_rawFrameFinder != null)
                        {
                            _rawFrameFinder.FrameFound -= FrameFound;
                        }

                        _rawFrameFinder = new RawFrameFinder();
                        _rawFrameFinder.FrameFound += FrameFound;

                        if (!serialPort.IsOpen) serialPort.Open();

                        if (IsUsbModule)
                        {
                            // One-shot timer: due in 300 ms, period -1 means no repeat. It flushes
                            // the queue if the module has not answered with 0xFF by then.
                            _txLineLowTimer = new System.Threading.Timer(TxLineLowCallbackTimeout, serialPort, 300, -1);

                            lock (_serialPortQueue)
                            {
                                _serialPortQueue.Enqueue(frame.RawBytes);
                            }

                            var p = serialPort.Port;
                            if (p != null)
                            {
                                if (_serialPortQueue.Count > 0)
                                {
                                    // Break state tells the USB module that data is waiting;
                                    // SendQueuedData clears it before writing.
                                    p.BreakState = true;
                                }
                            }
                        }
                        else
                        {
                            serialPort.SendData(frame.RawBytes);
                        }
                    }
                    catch (System.IO.IOException ex)
                    {
                        OnLogData(frame, ex);

                        //-- Nie rzucaj wyjątku, kiedy IOException.
                        return false;
                    }
                }

                result = true;
            }

            if (_isInTcpMode)
            {
                var tcpDataSource = _tcpDataSource;
                if (tcpDataSource == null || tcpDataSource.TcpClient == null || tcpDataSource.TcpClient.Client == null ||
                    !tcpDataSource.TcpClient.Connected)
                {
                    // Reconnecting goes through SetHost, which replaces _tcpDataSource, so the
                    // field is read again, and which also closes and removes the serial and
                    // injected sources.
                    OpenDataSource(tcpDataSource);
                    tcpDataSource = _tcpDataSource;
                }

                if (tcpDataSource != null)
                {
                    lock (_sendLock)
                    {
                        tcpDataSource.SendData(frame.RawBytes);
                    }

                    result = true;
                }
            }

            var otherDataSource = _otherDataSource;
            if (otherDataSource != null)
            {
                if (!otherDataSource.IsOpen) otherDataSource.Open();

                lock (_sendLock)
                {
                    otherDataSource.SendData(frame.RawBytes);
                }

                result = true;
            }

            if (result)
            {
                OnLogData(frame, null);
            }

            return result;
        }

        void CloseSerialPortOnTick(object sender, System.EventArgs args)
        {
            // Runs once: the timer is stopped and the handler removed before the port is closed
            // under _sendLock.
            var timer = ((AT.Threading.Timer) sender);
            timer.Stop();
            timer.Tick -= CloseSerialPortOnTick;

            var serialPort = _serialPort;
            if (serialPort == null) return;

            lock (_sendLock)
            {
                if (serialPort.IsOpen)
                    serialPort.Close();
            }
        }

        void CloseTcpDataSourceOnTick(object sender, System.EventArgs args)
        {
            var timer = ((AT.Threading.Timer) sender);
            timer.Stop();
            timer.Tick -= CloseTcpDataSourceOnTick;

            var tcpDataSource = _tcpDataSource;
            if (tcpDataSource != null && tcpDataSource.TcpClient != null
                && tcpDataSource.TcpClient.Client != null && tcpDataSource.TcpClient.Connected)
                tcpDataSource.TcpClient.Close();
        }

        void CloseOtherDataSourceOnTick(object sender, System.EventArgs args)
        {
            var timer = ((AT.Threading.Timer) sender);
            timer.Stop();
            timer.Tick -= CloseOtherDataSourceOnTick;

            var otherDataSource = _otherDataSource;
            if (otherDataSource == null) return;

            if (otherDataSource.IsOpen)
                otherDataSource.Close();
        }

        /// <summary>
        /// With remove false, references and the TCP host are kept so Connect can reopen them; true
        /// forgets them, as Dispose does.
        /// </summary>
        void Disconnect(bool remove)
        {
            CloseSerialPort(remove);
            CloseTcpDataSource(remove);
            CloseOtherDataSource(remove);
        }

        void CloseTcpDataSource(bool remove)
        {
            var tcpDataSource = _tcpDataSource;
            if (tcpDataSource != null)
            {
                // Handlers are detached before closing so no callbacks arrive during or after the
                // close.
                tcpDataSource.ExceptionEvent -= OnExceptionEvent;
                tcpDataSource.DataReceived -= OnDataReceived;

                if (tcpDataSource.TcpClient != null && tcpDataSource.TcpClient.Client != null)
                {
                    if (tcpDataSource.IsOpen || tcpDataSource.TcpClient.Connected)
                        tcpDataSource.Close();
                }
            }

            if (remove)
            {
                _tcpDataSource = null;
                _isInTcpMode = false;
                _host = null;
                _port = 0;
            }
        }

        void CloseOtherDataSource(bool remove)
        {
            var otherDataSource = _otherDataSource;
            if (otherDataSource != null)
            {
                otherDataSource.ExceptionEvent -= OnExceptionEvent;
                otherDataSource.DataReceived -= OnDataReceived;

                if (otherDataSource.IsOpen)
                    otherDataSource.Close();
            }

            if (remove)
            {
                _otherDataSource = null;
            }
        }

        /// <summary>
        /// Remove-then-add keeps each handler attached exactly once, however often Connect runs.
        /// Open failures of the three caught types are logged and return false; any other exception
        /// reaches the caller.
        /// </summary>
        bool OpenDataSource(IDataSource dataSource)
        {
            if (dataSource == null) return false;

            dataSource.ExceptionEvent -= OnExceptionEvent;
            dataSource.ExceptionEvent += OnExceptionEvent;

            dataSource.DataReceived -= OnDataReceived;
            dataSource.DataReceived += OnDataReceived;

            if (dataSource.IsOpen) return true;

            try
            {
                dataSource.Open();
            }
            catch (ArgumentException e)
            {
                OnLogData(null, e);
                return false;
            }
            catch (System.IO.IOException e)
            {
                OnLogData(null, e);
                return false;
            }
            catch (UnauthorizedAccessException e)
            {
                OnLogData(null, e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reopens by calling SetHost with the stored host and port, which creates a new
        /// TcpDataSource and stores it in _tcpDataSource instead of the instance passed in.
        /// </summary>
        bool OpenDataSource(TcpDataSource dataSource)
        {
            if (!_isInTcpMode) return false;

            if (dataSource != null &&
                dataSource.TcpClient != null &&
                dataSource.TcpClient.Client != null &&
                dataSource.IsOpen)
                return true;

            try
            {
                if (dataSource == null || dataSource.TcpClient == null ||
                    dataSource.TcpClient.Client == null || !dataSource.TcpClient.Connected)
                {
                    var host = _host;
                    var port = _port;

                    if (!string.IsNullOrEmpty(host) || port == 0)
                        return SetHost(host, port, true);
                }
            }
            catch (ArgumentException e)
            {
                OnLogData(null, e);
                return false;
            }
            catch (System.IO.IOException e)
            {
                OnLogData(null, e);
                return false;
            }
            catch (UnauthorizedAccessException e)
            {
                OnLogData(null, e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Feeds the frame finder, then logs the raw bytes. A failure is reported and rethrown to
        /// the source.
        /// </summary>
        void OnDataReceived(object source, byte[] dataReceived)
        {
            if (_disposedValue) return;

            try
            {
                _rawFrameFinder.AddBlock(dataReceived);
                OnLogData(dataReceived);
            }
            catch (Exception ex)
            {
                var eh = LogData;
                eh?.BeginInvoke(this, new LogEventArgs(null, ex), EndInvoke, eh);
                throw;
            }

            // A lone 0xFF byte is the USB module's signal to flush. The flush runs on a task with
            // the receiving source as its state, and any failure is reported through LogData.
            if (dataReceived.Length == 1 && dataReceived[0] == 0xFF)
            {
                Task.Factory.StartNew(SendQueuedData, source)
                    .ContinueWith(t =>
                    {
                        var eh = LogData;
                        eh?.BeginInvoke(this, new LogEventArgs(null, t.Exception), EndInvoke, eh);
                    }, TaskContinuationOptions.OnlyOnFaulted);
            }
        }

        /// <summary>
        /// Clears the break state, then sends queued frames until the queue is empty. The lock is
        /// taken per item, so SendData can enqueue between items. Dequeue runs before SendData, so
        /// a frame whose send throws is dropped and the loop goes on.
        /// </summary>
        void SendQueuedData(object state)
        {
            var otherDataSource = state as IDataSource;
            if (otherDataSource == null) return;
            var serialPort = (otherDataSource as AT.Platforms.DotNet.DataSources.SerialPort)?.Port;
            if (serialPort != null)
            {
                serialPort.BreakState = false;
            }

            while (true)
            {
                lock (_serialPortQueue)
                {
                    try
                    {
                        if (_serialPortQueue.Count <= 0) break;
                        otherDataSource.SendData(_serialPortQueue.Dequeue());
                    }
                    catch (System.IO.IOException)
                    {
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Fallback flush when no 0xFF arrived in time. It acts only if the port is open and break
        /// is still set, which means no flush has happened yet.
        /// </summary>
        void TxLineLowCallbackTimeout(object state)
        {
            try
            {
                var otherDataSource = state as IDataSource;
                if (otherDataSource == null) return;
                var serialPort = (otherDataSource as AT.Platforms.DotNet.DataSources.SerialPort)?.Port;
                if (serialPort != null && serialPort.IsOpen && serialPort.BreakState)
                {
                    SendQueuedData(state);
                }
            }
            catch (Exception ex)
            {
                var eh = LogData;
                eh?.BeginInvoke(this, new LogEventArgs(null, ex), EndInvoke, eh);
                throw;
            }
        }

        void FrameFound(object sender, byte[] dataReceived)
        {
            // Decoding runs off the receive thread. A frame with HasError resets the finder so its
            // leftover bytes are dropped; the frame is still logged and raised.
            Task.Factory.StartNew(() =>
                {
                    var frame = new Frame(dataReceived);
                    if (frame.HasError)
                    {
                        if (_rawFrameFinder != null) _rawFrameFinder.FrameFound -= FrameFound;
                        _rawFrameFinder = new RawFrameFinder();
                        _rawFrameFinder.FrameFound += FrameFound;
                    }

                    OnLogData(frame, frame.Exception);

                    var eh = FrameReceived;
                    eh?.BeginInvoke(this, frame, EndInvoke, eh);
                })
                .ContinueWith(t =>
                {
                    var eh = LogData;
                    eh?.BeginInvoke(this, new LogEventArgs(null, t.Exception), EndInvoke, eh);
                }, TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// IO, serial port and disposal errors, plus the concurrent SendData message (matched as an
        /// exact string), are ignored; anything else is rethrown wrapped on the source's callback
        /// thread.
        /// </summary>
        void OnExceptionEvent(object sender, Exception ex)
        {
            if (ex is System.IO.IOException) return;
            if (ex is AT.Platforms.DotNet.Exceptions.SerialPortException) return;
            if (ex is ObjectDisposedException) return;
            if (string.Equals(ex.Message, "Can't run 'SendData' method twice in parallel")) return;

            throw new AggregateException("Data source callback exception.", ex);
        }

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Closes and removes all sources, then clears both events so no further handlers run;
        /// OnDataReceived also checks _disposedValue.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    //-- Zwolnij zarządzane zasoby (obiekty zarządzane).
                    Disconnect(true);
                }

                _disposedValue = true;

                LogData = null;
                FrameReceived = null;

                _rawFrameFinder.Dispose();
            }
        }

        #endregion //-- IDisposable

        void OnLogData(Frame frame, Exception exception)
        {
            var eh = LogData;
            // Fire-and-forget: the delegate itself is the async state so EndInvoke can complete
            // the call.
            eh?.BeginInvoke(this, new LogEventArgs(frame, exception), EndInvoke, eh);
        }

        void OnLogData(byte[] dataReceived)
        {
            var eh = LogData;
            eh?.BeginInvoke(this, new LogEventArgs(dataReceived), EndInvoke, eh);
        }

        /// <summary>
        /// Picks the matching delegate type from AsyncState and calls its EndInvoke, which
        /// completes the call and rethrows any exception the handler threw, on this callback
        /// thread.
        /// </summary>
        void EndInvoke(IAsyncResult ar)
        {
            var asyncState = ar.AsyncState;
            (asyncState as FrameEventHandler<CommandBase<object, CommandCodes>, Header>)?.EndInvoke(ar);
            (asyncState as EventHandler<LogEventArgs>)?.EndInvoke(ar);
        }
    }
}
