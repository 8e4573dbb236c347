namespace SPAC
{
    using System;
    using System.Net;
    using System.Net.Sockets;

    /// <summary>
    ///     Class <c>Client</c> a connected LTC client: raises Received with each message and
    ///     Disconnected once the connection ends.
    /// </summary>
    public class Client
    {
        public string ID { get; private set; }
        public EndPoint EndPoint { get; private set; }
        public Socket sck;

        private byte[] buffer = new byte[8192];

        public delegate void ClientReceivedHandler(Client sender, byte[] data);
        public delegate void ClientDisconnectedHandler(Client sender);
        public event ClientReceivedHandler Received;
        public event ClientDisconnectedHandler Disconnected;

        public Client(Socket accepted)
        {
            sck = accepted;
            ID = Guid.NewGuid().ToString();
            EndPoint = sck.RemoteEndPoint;
            sck.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, ReceiveCallback, null);
        }

        /// <summary>
        ///     Method <c>ReceiveCallback</c> hands on the bytes received; when the peer closed the
        ///     socket or it failed, raises Disconnected and closes it.
        /// </summary>
        private void ReceiveCallback(IAsyncResult ar)
        {
            // what comes at once waits until the listener has handed this client on
            lock (Listener.handOver)
            {
            }
            try
            {
                int received = sck.EndReceive(ar);
                if (received > 0)
                {
                    byte[] data = new byte[received];
                    Array.Copy(buffer, data, received);
                    Received?.Invoke(this, data);
                    sck.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, ReceiveCallback, null);
                    return;
                }
            }
            catch (SocketException)
            {
            }
            Disconnected?.Invoke(this);
            sck.Close();
        }

        /// <summary>
        ///     Method <c>SendCallback</c> ends the send that a response began.
        /// </summary>
        public void SendCallback(IAsyncResult ar)
        {
            try
            {
                sck.EndSend(ar);
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)     // the client left before the answer was sent
            {
            }
        }
    }
}
