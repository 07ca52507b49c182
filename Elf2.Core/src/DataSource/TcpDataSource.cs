/*
 * Wraps a TcpClient as a data source. It is built either around an already connected client or
 * from an address and port, and connects through Open or BeginOpen, both of which raise Opened.
 * BeginRead starts a callback loop that copies each received chunk and passes it to
 * OnDataReceived, while SendData writes synchronously. Interlocked 0/1 flags stop BeginRead,
 * BeginOpen and SendData from running twice at once. Most errors go to OnExceptionEvent rather
 * than being thrown, and are dropped after Dispose.
 */
using AT.DataSources;
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Elf2.Core.DataSource
{
    internal class TcpDataSource : DataSourceBase
    {
        private readonly IPAddress _ipAddress;
        /// <summary>
        /// Open and BeginOpen replace this with a new client, so the 4096 receive size applies only
        /// until one of them runs.
        /// </summary>
        private TcpClient _tcpClient = new TcpClient {ReceiveBufferSize = 4096};
        private readonly int _port;

        public event Action<object> Opened;

        public TcpClient TcpClient
        {
            get { return _tcpClient; }
            private set
            {
                // A null value is ignored and keeps the current client, including the assignment
                // made by Dispose.
                if (value == null)
                {
                    return;
                }

                // The cached stream and local endpoint belong to the previous client, so they are
                // cleared.
                _networkStream = null;
                _localEndPoint = null;
                _tcpClient = value;
                _tcpClient.NoDelay = true;

                // Timeouts set earlier through WriteTimeout or ReadTimeout are reapplied to each
                // new client.
                if (_sendTimeout.HasValue)
                {
                    _tcpClient.SendTimeout = _sendTimeout.Value;
                }

                if (_receiveTimeout.HasValue)
                {
                    _tcpClient.ReceiveTimeout = _receiveTimeout.Value;
                }
            }
        }

        public override bool IsOpen
        {
            get { return !IsDisposed && TcpClient.Connected; }
        }

        public override int WriteTimeout
        {
            get { return TcpClient.SendTimeout; }
            set
            {
                // The value is remembered so that clients created later by Open or BeginOpen
                // receive it too.
                _sendTimeout = value;
                TcpClient.SendTimeout = value;
            }
        }

        public override int ReadTimeout
        {
            get { return TcpClient.ReceiveTimeout; }
            set
            {
                _receiveTimeout = value;
                TcpClient.ReceiveTimeout = value;
            }
        }

        public IPEndPoint LocalEndPoint
        {
            get
            {
                try
                {
                    // Cached after the first non-null result. A failure raises the exception
                    // event, returns null and leaves nothing cached, so the next call tries again.
                    return _localEndPoint ?? (_localEndPoint = (IPEndPoint)TcpClient.Client.LocalEndPoint);
                }
                catch (Exception e)
                {
                    OnExceptionEvent(e);
                    return null;
                }
            }
        }

        public IPEndPoint RemoteEndPoint
        {
            get
            {
                try
                {
                    return _remoteEndPoint ?? (_remoteEndPoint = (IPEndPoint)TcpClient.Client.RemoteEndPoint);
                }
                catch (Exception e)
                {
                    OnExceptionEvent(e);
                    return null;
                }
            }
        }

        public bool IsDisposed { get; private set; }
        public readonly object DisposeSync = new object();
        /// <summary>
        /// 0/1 flags switched with Interlocked; 1 means a read loop, a write or a connect is in
        /// progress.
        /// </summary>
        private int _beginReadCounter;
        private int _beginWriteCounter;
        private int _beginOpen;
        private byte[] _receiveBuffer;
        private IPEndPoint _localEndPoint;
        private IPEndPoint _remoteEndPoint;
        private NetworkStream _networkStream;
        private int? _sendTimeout;
        private int? _receiveTimeout;

        /// <summary>
        /// Takes over a connected client and keeps its remote address and port for a later Open. If
        /// the endpoint is not an IPEndPoint, they stay null and 0.
        /// </summary>
        public TcpDataSource(TcpClient tcpClient)
        {
            if (tcpClient == null)
            {
                throw new ArgumentNullException("tcpClient");
            }

            TcpClient = tcpClient;

            var endPoint = tcpClient.Client.RemoteEndPoint as IPEndPoint;
            if (endPoint != null)
            {
                _port = endPoint.Port;
                _ipAddress = endPoint.Address;
            }
        }

        /// <summary>
        /// Only stores the target; nothing connects until Open or BeginOpen runs.
        /// </summary>
        public TcpDataSource(IPAddress ipAddress, int port)
        {
            if (ipAddress == null)
            {
                throw new ArgumentNullException("ipAddress");
            }

            _ipAddress = ipAddress;
            _port = port;
        }

        public override void BeginRead()
        {
            try
            {
                // A second call reports an exception until a read error or Close clears the flag.
                if (Interlocked.CompareExchange(ref _beginReadCounter, 1, 0) != 0)
                {
                    throw new Exception(string.Format("Can't run '{0}' method twice", "BeginRead"));
                }

                _receiveBuffer = new byte[TcpClient.ReceiveBufferSize];
                GetNetworkStream().BeginRead(_receiveBuffer, 0, _receiveBuffer.Length, ReadCallback, null);
            }
            catch (Exception e)
            {
                // Errors after disposal are dropped without raising the event.
                if (IsDisposed)
                {
                    return;
                }

                OnExceptionEvent(e);
            }
        }

        public override void Open()
        {
            // Connects synchronously with a fresh client; a connect failure is not caught here.
            TcpClient = new TcpClient();
            TcpClient.Connect(_ipAddress, _port);
            OnOpened();
        }

        public void BeginOpen()
        {
            // Only one connect may be pending at a time. The flag is cleared by Close or by a
            // failed connect, not by a successful one.
            if (Interlocked.CompareExchange(ref _beginOpen, 1, 0) != 0)
            {
                throw new Exception(string.Format("Can't run '{0}' method twice", "BeginOpen"));
            }

            TcpClient = new TcpClient();
            TcpClient.BeginConnect(_ipAddress, _port, ConnectCallback, null);
        }

        public override void Close()
        {
            TcpClient.Close();
            // Clears the read flag only if it was set, and the open flag unconditionally, so
            // reading and connecting can start again.
            Interlocked.CompareExchange(ref _beginReadCounter, 0, 1);
            Interlocked.Exchange(ref _beginOpen, 0);
        }

        public override void SendData(byte[] data)
        {
            // The flag tells the finally block whether this call took the write flag, so a call
            // that failed to take it does not release another call's flag.
            var acquired = false;
            try
            {
                if (Interlocked.CompareExchange(ref _beginWriteCounter, 1, 0) != 0)
                {
                    throw new Exception(string.Format("Can't run '{0}' method twice in parallel", "SendData"));
                }

                acquired = true;
                GetNetworkStream().Write(data, 0, data.Length);
            }
            catch (Exception e)
            {
                if (IsDisposed)
                {
                    return;
                }

                OnExceptionEvent(e);
                return;
            }
            finally
            {
                if (acquired)
                {
                    Interlocked.Decrement(ref _beginWriteCounter);
                }
            }

            // Raised only after a complete write and after the flag is released, so a handler may
            // call SendData again.
            OnDataSent(data);
        }

        protected override void Dispose(bool disposing)
        {
            // The lock and the IsDisposed check make a repeated or concurrent Dispose return at
            // once.
            lock (DisposeSync)
            {
                if (IsDisposed)
                {
                    return;
                }

                IsDisposed = true;

                if (disposing && TcpClient != null)
                {
                    // The stream is requested only while connected, because GetStream throws
                    // otherwise.
                    if (TcpClient.Connected)
                    {
                        NetworkStream stream = GetNetworkStream();
                        stream.Close();
                        stream.Dispose();
                    }

                    if (TcpClient.Client != null)
                    {
                        TcpClient.Client.Close();                        
                    }

                    TcpClient.Close();
                    TcpClient = null;
                }

                _receiveBuffer = null;
                _networkStream = null;
                base.Dispose(disposing);
            }
        }

        protected virtual void OnOpened()
        {
            var handler = Opened;
            if (handler != null)
            {
                handler(this);
            }
        }

        private void ReadCallback(IAsyncResult result)
        {
            // After Dispose, the completion of the pending read is ignored and the loop stops.
            if (IsDisposed)
            {
                return;
            }

            int readCount;
            NetworkStream stream;
            byte[] data;
            try
            {
                stream = GetNetworkStream();
                readCount = stream.EndRead(result);
            }
            catch (Exception e)
            {
                OnExceptionEvent(e);
                Interlocked.CompareExchange(ref _beginReadCounter, 0, 1);
                return;
            }

            // Zero bytes ends the loop without raising any event, and the read flag stays set
            // until Close.
            if (readCount == 0)
            {
                return;
            }

            // For example, 10 bytes read into a 4096-byte buffer produce a new 10-byte array, so
            // handlers own their copy while the buffer is reused.
            data = new byte[readCount];
            Array.Copy(_receiveBuffer, 0, data, 0, readCount);
            OnDataReceived(data);

            try
            {
                // The next read starts only after the handlers return, so chunks arrive in order
                // and never overlap.
                stream.BeginRead(_receiveBuffer, 0, _receiveBuffer.Length, ReadCallback, null);
            }
            catch (Exception e)
            {
                if (IsDisposed)
                {
                    return;
                }

                OnExceptionEvent(e);
            }
        }

        private void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                TcpClient.EndConnect(ar);
                OnOpened();
            }
            catch (Exception e)
            {
                // A failed connect clears the flag so that BeginOpen can be retried.
                Interlocked.Exchange(ref _beginOpen, 0);
                if (IsDisposed)
                {
                    return;
                }

                OnExceptionEvent(e);
            }
        }

        private NetworkStream GetNetworkStream()
        {
            // Cached per client; the TcpClient setter clears it when a new client is set.
            return _networkStream ?? (_networkStream = TcpClient.GetStream());
        }
    }
}
