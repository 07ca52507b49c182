/*
 * Stands in for the heat meter device (it is not the meter's firmware): a loopback TCP server that
 * decodes each request frame with AT.Protocols.Pt012018's Frame and answers it from one in-memory Meter.
 * Start: mono MeterStandIn.exe <port> [<network number>]   (network number default 1)
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Commands.Commands;

namespace MeterStandIn
{
    public class MeterServer : IDisposable
    {
        readonly TcpListener _listener;

        public Meter Meter { get; } = new Meter();

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        /// <summary>Listens on 127.0.0.1; port 0 takes a free one.</summary>
        public MeterServer(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    var client = _listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (var finder = new RawFrameFinder())
            {
                var stream = client.GetStream();
                finder.FrameFound += (sender, data) =>
                {
                    var request = new Frame(data);
                    Frame reply;
                    lock (Meter) reply = Meter.Answer(request.Content.NetworkNumber, request.Value as CommandBase);
                    if (reply == null) return;
                    stream.Write(reply.RawBytes, 0, reply.RawBytes.Length);
                    Meter.SentByteCount += (uint)reply.RawBytes.Length;
                };
                var buffer = new byte[4096];
                try
                {
                    int count;
                    while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        var block = new byte[count];
                        Array.Copy(buffer, block, count);
                        Meter.ReceivedByteCount += (uint)count;
                        finder.AddBlock(block);
                    }
                }
                catch (System.IO.IOException) { }
            }
        }

        public void Dispose() => _listener.Stop();

        static void Main(string[] args)
        {
            var server = new MeterServer(int.Parse(args[0]));
            // The plug-in addresses a meter over TCP as network number 254; the second argument sets the meter's number.
            if (args.Length > 1) server.Meter.NetworkNumber = byte.Parse(args[1]);
            Console.WriteLine("Meter stand-in listening on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
