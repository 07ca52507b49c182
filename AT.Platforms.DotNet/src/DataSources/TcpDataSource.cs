/*
 * Carries bytes over one TCP connection for the DataSourceBase pipeline. It either wraps an
 * already connected TcpClient or connects by itself to a stored address and port, blocking in Open
 * or in the background with BeginOpen. Once connected, BeginRead starts an asynchronous read loop
 * that ReadCallback keeps renewing, handing each received chunk to OnDataReceived, while SendData
 * writes each frame synchronously and then reports it through OnDataSent. Three interlocked 0/1
 * flags stop BeginRead, BeginOpen and SendData from running twice at once. Most I/O errors go to
 * OnExceptionEvent instead of being thrown, and most errors that arise after Dispose has set
 * IsDisposed are dropped.
 */
namespace AT.Platforms.DotNet.DataSources
{
    using System;
    using System.Net;
    using System.Net.Sockets;
    using System.Threading;

    using AT.Core;
    using AT.DataSources;
    using AT.Utils.Conversions;

    public class TcpDataSource : DataSourceBase
    {
        /// <summary>
        /// Target used by Open and BeginOpen; when built from an accepted client these hold its
        /// remote address and port.
        /// </summary>
        private readonly IPAddress _ipAddress;
        private readonly int _port;

        /// <summary>
        /// 0 while no read loop runs, 1 once BeginRead has started one; Close and a failed EndRead
        /// set it back to 0.
        /// </summary>
        private int _beginReadCounter;
        /// <summary>
        /// 1 only while a SendData call is writing, so a second concurrent call is refused instead
        /// of interleaving its bytes.
        /// </summary>
        private int _beginWriteCounter;
        /// <summary>
        /// Set to 1 by BeginOpen and cleared by Close or a failed connect, so a pending connect
        /// cannot be started twice.
        /// </summary>
        private int _beginOpen;

        /// <summary>
        /// Reused by every BeginRead in the loop, which is why ReadCallback copies the received
        /// bytes out before posting the next read.
        /// </summary>
        private byte[] _receiveBuffer;

        private IPEndPoint _localEndPoint;
        private IPEndPoint _remoteEndPoint;

        private NetworkStream _networkStream;

        /// <summary>
        /// Timeouts given before a client exists or before Open replaces it; the TcpClient setter
        /// applies them again to each new client.
        /// </summary>
        private int? _sendTimeout;
        private int? _receiveTimeout;

        public event Action<object> Opened;

        /// <summary>
        /// Starts as an unconnected client, so the timeout and endpoint properties work before Open
        /// or BeginOpen runs.
        /// </summary>
        private TcpClient _tcpClient = new TcpClient();

        public TcpDataSource(TcpClient tcpClient)
        {
            if (tcpClient == null)
            {
                throw new ArgumentNullException("tcpClient");
            }

            TcpClient = tcpClient;

            // The cast yields null when the socket has no IP remote endpoint, in which case
            // _ipAddress stays null and _port stays 0.
            var remoteEndPoint = tcpClient.Client.RemoteEndPoint as IPEndPoint;

            if (remoteEndPoint != null)
            {
                _port = remoteEndPoint.Port;
                _ipAddress = remoteEndPoint.Address;
            }
        }

        public TcpDataSource(IPAddress ipAddress, int port)
        {
            if (ipAddress == null)
            {
                throw new ArgumentNullException("ipAddress");
            }

            _ipAddress = ipAddress;
            _port = port;
        }

        public TcpClient TcpClient
        {
            get
            {
                return _tcpClient;
            }

            // Null is ignored, so after Dispose assigns null the property still returns the closed
            // client.
            private set
            {
                if (value == null)
                {
                    return;
                }

                // The cached stream and local endpoint belong to the previous client and must be
                // fetched again from the new one.
                _networkStream = null;
                _localEndPoint = null;

                _tcpClient = value;
                // Disables Nagle's algorithm so that short protocol frames are sent at once
                // instead of waiting to be merged.
                _tcpClient.NoDelay = true;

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
            get
            {
                // TcpClient.Connected reflects the socket state as of the last I/O operation, so a
                // peer that has gone away may still show as open until a read or write fails.
                return !IsDisposed && TcpClient.Connected;
            }
        }

        public override int WriteTimeout
        {
            get
            {
                return TcpClient.SendTimeout;
            }

            set
            {
                // The value is stored as well as applied, because Open and BeginOpen create a new
                // TcpClient that would otherwise lose it.
                _sendTimeout = value;
                TcpClient.SendTimeout = value;
            }
        }

        public override int ReadTimeout
        {
            get
            {
                return TcpClient.ReceiveTimeout;
            }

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
                IPEndPoint local;

                try
                {
                    // Cached after the first successful read; the TcpClient setter clears the
                    // cache when the client is replaced.
                    local = _localEndPoint ?? (_localEndPoint = (IPEndPoint)TcpClient.Client.LocalEndPoint);
                }
                catch (Exception ex)
                {
                    // A failure, for example on a closed socket, is reported through
                    // OnExceptionEvent and the property returns null instead of throwing.
                    OnExceptionEvent(ex);
                    local = null;
                }
                return local;
            }
        }

        public IPEndPoint RemoteEndPoint
        {
            get
            {
                IPEndPoint remote;
                try
                {
                    remote = _remoteEndPoint ?? (_remoteEndPoint = (IPEndPoint)TcpClient.Client.RemoteEndPoint);
                }
                catch (Exception ex)
                {
                    OnExceptionEvent(ex);
                    remote = null;
                }
                return remote;
            }
        }

        public bool IsDisposed { get; private set; }

        /// <summary>
        /// The lock that Dispose takes, so that two concurrent Dispose calls cannot both tear down
        /// the client.
        /// </summary>
        public readonly object DisposeSync = new object();

        public override void BeginRead()
        {
            try
            {
                // Moves the flag from 0 to 1 only if no loop is running; a second call throws, and
                // the catch below turns that into an OnExceptionEvent instead of letting it reach
                // the caller.
                if (Interlocked.CompareExchange(ref _beginReadCounter, 1, 0) != 0)
                {
                    throw new Exception(string.Format("Can't run '{0}' method twice", "BeginRead"));
                }

                // Sized from the socket's receive buffer, so a single EndRead can never return
                // more bytes than this array holds.
                _receiveBuffer = new byte[TcpClient.ReceiveBufferSize];

                GetNetworkStream().BeginRead(_receiveBuffer, 0, _receiveBuffer.Length, ReadCallback, null);
            }
            catch (Exception exc)
            {
                if (IsDisposed)
                {
                    return;
                }

                OnExceptionEvent(exc);
            }
        }

        /// <summary>
        /// Connects synchronously, and any connect exception reaches the caller. A fresh TcpClient
        /// is created on each call, and the setter applies the stored timeouts to it again.
        /// </summary>
        public override void Open()
        {
            TcpClient = new TcpClient();
            TcpClient.Connect(_ipAddress, _port);
            OnOpened();
        }

        public void BeginOpen()
        {
            // Unlike BeginRead, this check is outside any try, so a second call while a connect is
            // pending throws to the caller.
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
            // Clears the read flag only if it is 1 and always clears the open flag, so after Close
            // the next Open or BeginOpen followed by BeginRead is accepted.
            Interlocked.CompareExchange(ref _beginReadCounter, 0, 1);
            Interlocked.Exchange(ref _beginOpen, 0);
        }

        public override void SendData(byte[] data)
        {
            var acquired = false;
            try
            {
                if (Interlocked.CompareExchange(ref _beginWriteCounter, 1, 0) != 0)
                {
                    throw new Exception(string.Format("Can't run '{0}' method twice in parallel", "SendData"));
                }

                // Marks that this call owns the flag, so the finally block releases it only here
                // and a refused parallel call cannot clear a flag that another call holds.
                acquired = true;
                // Written synchronously, as the copy that stood in Elf2.Core did: a second frame
                // sent before an asynchronous write completed was refused and lost.
                GetNetworkStream().Write(data, 0, data.Length);
                OnDataSent(data);
            }
            catch (Exception exc)
            {
                if (IsDisposed)
                {
                    return;
                }

                OnExceptionEvent(exc);
            }
            finally
            {
                if (acquired)
                {
                    Interlocked.Decrement(ref _beginWriteCounter);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The lock together with the IsDisposed check makes Dispose run its body once; later
            // calls return at once.
            lock (DisposeSync)
            {
                if (IsDisposed)
                {
                    return;
                }

                // Set before the socket is closed, so that the read, send and connect callbacks
                // which fail because of the close see it and stay silent.
                IsDisposed = true;

                if (disposing && TcpClient != null)
                {
                    // TcpClient.GetStream throws on an unconnected client, so the stream is closed
                    // only while still connected.
                    if (TcpClient.Connected)
                    {
                        var networkStream = GetNetworkStream();
                        networkStream.Close();
                        networkStream.Dispose();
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
            // Copying the delegate first means an unsubscription between the null check and the
            // call cannot cause a NullReferenceException.
            var handler = Opened;
            if (handler != null)
            {
                handler.Invoke(this);
            }
        }

        private void ReadCallback(IAsyncResult result)
        {
            if (IsDisposed)
            {
                return;
            }

            int bytesRead;
            NetworkStream networkStream;

            try
            {
                networkStream = GetNetworkStream();
                bytesRead = networkStream.EndRead(result);
            }
            catch (Exception exc)
            {
                OnExceptionEvent(exc);
                // Resets the read flag so that BeginRead may start a new loop after this failure.
                Interlocked.CompareExchange(ref _beginReadCounter, 0, 1);

                return;
            }

            // NetworkStream returns 0 when the peer has closed the connection, so the loop ends
            // here; the read flag stays 1 until Close clears it.
            if (bytesRead == 0)
            {
                return;
            }

            try
            {
                // A copy of exactly bytesRead bytes, for example 5 bytes out of an 8192-byte
                // buffer, because the next BeginRead overwrites _receiveBuffer.
                var data = new byte[bytesRead];
                Array.Copy(_receiveBuffer, 0, data, 0, bytesRead);

                // Handlers run on this callback thread before the next read is posted, so the
                // chunks reach them one at a time and in order.
                OnDataReceived(data);

                networkStream.BeginRead(_receiveBuffer, 0, _receiveBuffer.Length, ReadCallback, null);
            }
            catch (Exception exc)
            {
                if (IsDisposed)
                {
                    return;
                }

                OnExceptionEvent(exc);
            }
        }

        private void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                TcpClient.EndConnect(ar);
                OnOpened();
            }
            catch (Exception exc)
            {
                // Clears the open flag on failure so that BeginOpen can be retried; after a
                // successful connect it stays 1 until Close.
                Interlocked.Exchange(ref _beginOpen, 0);
                if (IsDisposed)
                {
                    return;
                }

                OnExceptionEvent(exc);
            }
        }

        private NetworkStream GetNetworkStream()
        {
            // The stream is fetched once per client and cached; the TcpClient setter and Dispose
            // reset the cache.
            return _networkStream ?? (_networkStream = TcpClient.GetStream());
        }

        private void SendDataCallback(IAsyncResult result)
        {
            if (IsDisposed)
            {
                return;
            }

            try
            {
                GetNetworkStream().EndWrite(result);
                Interlocked.Decrement(ref _beginWriteCounter);
                OnDataSent((byte[])result.AsyncState);
            }
            catch (Exception exc)
            {
                if (IsDisposed)
                {
                    return;
                }

                OnExceptionEvent(exc);
            }
        }
    }
}
