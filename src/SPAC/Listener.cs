namespace SPAC
{
    using System;
    using System.Net;
    using System.Net.Sockets;

    /// <summary>
    ///     Class <c>Listener</c> accepts the connections of LTC clients on the port of the settings.
    /// </summary>
    public class Listener
    {
        private Socket sck;
        private int port;

        // held while SocketAccepted hands a socket on, so that its client raises no event before its owner has it
        internal static readonly object handOver = new object();

        /// <summary>
        ///     Delegate <c>SocketAcceptedHandler</c> is called with the socket of each accepted connection.
        /// </summary>
        public delegate void SocketAcceptedHandler(Socket e);
        public event SocketAcceptedHandler SocketAccepted;

        public Listener(int port)
        {
            this.port = port;
            sck = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        }

        /// <summary>
        ///     Method <c>Start</c> listens on all local addresses at the port, and accepts in the background.
        /// </summary>
        public void Start()
        {
            sck.Bind(new IPEndPoint(IPAddress.Any, port));
            sck.Listen(10);
            sck.BeginAccept(AcceptedCallback, null);
        }

        private void AcceptedCallback(IAsyncResult ar)
        {
            Socket accepted = sck.EndAccept(ar);
            sck.BeginAccept(AcceptedCallback, null);
            lock (handOver)
            {
                SocketAccepted?.Invoke(accepted);
            }
        }
    }
}
