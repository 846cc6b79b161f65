/*
 * Carries bytes over TCP through one of three handles: a TcpClient (accepted, or created from an
 * ip and port), a raw Socket, or a TcpListener that waits for one peer on each Open. Every read
 * and write checks TcpClient first and falls back to the Socket, returning 0 when neither exists.
 * Open reconnects or accepts as needed, using CheckConnected to probe the link, and reports
 * failures through LastException and Reopen; Close shuts every handle that is present.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ARM;

namespace Common
{
    public class NetworkConnection : Connection
    {
        private TcpClient tcpClient;
        public TcpClient TcpClient => tcpClient;
        private Socket tcpSocket;
        public Socket TcpSocket => tcpSocket;
        private TcpListener tcpListener;
        public TcpListener TcpListener => tcpListener;
        /// <summary>
        /// Peer for the redial in Open; the TcpClient and ip/port constructors overwrite these
        /// defaults, and the other paths never read them.
        /// </summary>
        string ip_adres = "127.0.0.1";
        int ip_port = 8888;

        public NetworkConnection(TcpClient client)
        {
            var name = client.Client.RemoteEndPoint.ToString();
            this.Name = name.Remove(name.IndexOf(':'));
            // Open reconnects to this peer if the link drops.
            var peer = (IPEndPoint)client.Client.RemoteEndPoint;
            ip_adres = peer.Address.ToString();
            ip_port = peer.Port;
            this.tcpClient = client;
            active = true;
        }

        public NetworkConnection(Socket socket)
        {
            var name = socket.RemoteEndPoint.ToString();
            this.Name = name.Remove(name.IndexOf(':'));
            this.tcpSocket = socket;
            active = true;
        }

        public NetworkConnection(TcpListener listener)
        {
            this.Name = listener.LocalEndpoint.ToString();
            this.tcpListener = listener;
            // A listener-based connection is passive and gets its TcpClient only when Open accepts
            // a peer.
            active = false;
        }

        public NetworkConnection(string ip, int port)
        {
            ip_adres = ip;
            ip_port = port;
            this.Name = ip + ":" + port;
            // The client starts unconnected; the first Open finds it not connected and replaces it
            // with one connected to ip and port.
            this.tcpClient = new TcpClient();
            active = true;
        }

        public override string ToString()
        {
            return "Сетевое соединение (" + Name + ")";
        }

        public override int Write(byte[] data, int offset, int size)
        {
            if (TcpClient != null)
            {
                // The TcpClient path reports size as written, while the Socket path returns the
                // count Send actually sent.
                TcpClient.SendTimeout = wtm;
                TcpClient.GetStream().Write(data, offset, size);
                return size;
            }
            else if (TcpSocket != null)
            {
                TcpSocket.SendTimeout = wtm;
                return TcpSocket.Send(data, offset, size, SocketFlags.None);
            }
            return 0;
        }

        public void CheckConnected()
        {
            Socket s = (TcpClient != null) ? TcpClient.Client : TcpSocket;
            if (s == null) {
                throw new Exception("Not connected (null socket)");
            }

            // A zero-byte send in non-blocking mode probes the socket without sending data: on a
            // live link it succeeds or fails with WSAEWOULDBLOCK, and any other socket error is
            // rethrown; the finally restores the caller's blocking mode.
            bool oldMode = s.Blocking;
            try
            {
                s.Blocking = false;
                s.Send(new byte[1], 0, SocketFlags.None);
            }
            catch (SocketException e)
            {
                if (!e.NativeErrorCode.Equals(10035))               
                {
                    throw;  // 10035 == WSAEWOULDBLOCK
                }
            } finally {             
                s.Blocking = oldMode;
            }
        }

        /// <summary>
        /// Turns the probe into a bool; any exception, including the null-socket one, counts as not
        /// connected.
        /// </summary>
        public bool IsConnected() {
            try
            {
                CheckConnected();
                return true;
            }
            catch { }
            return false;            
        }

        public override int Read(byte[] data, int offset, int size)
        {
            if (TcpClient != null)
            {
                TcpClient.ReceiveTimeout = rtm;
                return TcpClient.GetStream().Read(data, offset, size);
            }
            else if (TcpSocket != null)
            {
                TcpSocket.ReceiveTimeout = rtm;
                // A size of -1 reads into the whole buffer from index 0, ignoring offset, and
                // keeps reading while more bytes arrive within each 200 ms pause and the buffer
                // has room.
                if (size != -1)
                    return TcpSocket.Receive(data, offset, size, SocketFlags.None);
                var size_read = 0;
                do
                {
                    size_read += TcpSocket.Receive(data, size_read, data.Length - size_read, SocketFlags.None);
                    Thread.Sleep(200);
                } while (TcpSocket.Available != 0 && size_read < data.Length);
                return size_read;
            }
            return 0;
        }

        /// <summary>
        /// On the TcpClient path, polls Available for up to rtm ms, reading no more than is already
        /// buffered and sleeping 200 ms when nothing waits, until size bytes are in. Example: size
        /// 10 with 4 bytes buffered reads 4, then waits for the other 6 until time runs out and
        /// returns the total. The Socket path behaves like Read.
        /// </summary>
        public override int ReadAvailable(byte[] data, int offset, int size)
        {
            if (TcpClient != null)
            {
                TcpClient.ReceiveTimeout = rtm;
                var count = 0;
                var start = DateTime.Now;
                while (DateTime.Now < start.AddMilliseconds(rtm) && size > 0)
                {
                    if (TcpClient.Available > 0)
                    {
                        var s = size;
                        if (s > TcpClient.Available) s = TcpClient.Available;
                        int readSize = TcpClient.GetStream().Read(data, offset + count, s);
                        count += readSize;
                        size -= readSize;
                    }
                    else
                        Thread.Sleep(200);
                }
                return count;
            }
            else if (TcpSocket != null)
            {
                TcpSocket.ReceiveTimeout = rtm;
                if (size != -1)
                    return TcpSocket.Receive(data, offset, size, SocketFlags.None);
                var size_read = 0;
                do
                {
                    size_read += TcpSocket.Receive(data, size_read, data.Length - size_read, SocketFlags.None);
                    Thread.Sleep(200);
                } while (TcpSocket.Available != 0 && size_read < data.Length);
                return size_read;
            }
            return 0;
        }

        public override int CheckAvailable()
        {
            if (TcpClient != null)
            {
                return TcpClient.Available;
            }
            else if (TcpSocket != null)
            {
                return TcpSocket.Available;
            }
            return 0;
        }

        /// <summary>
        /// Reads one byte at a time until LF or a read of 0; the LF is dropped but a CR before it
        /// stays, and each byte maps straight to one char, so only single-byte text comes through
        /// unchanged.
        /// </summary>
        public override string ReadLine()
        {
            var result = new byte[1];
            StringBuilder sb = new StringBuilder();
            var ch = Read(result, 0, 1);
            while (ch > 0 && result[0] != '\n')
            {
                sb.Append((char)result[0]);
                ch = Read(result, 0, 1);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns an empty string on any read error, where ReadLine_Null returns null, so only the
        /// latter lets callers tell a failure from an empty line.
        /// </summary>
        public override string ReadLine_trimRN()
        {
            try
            {
                return ReadLine().Trim(new char[] { '\r', '\n' });
            }
            catch
            {
            }
            return String.Empty;
        }

        public override char ReadChar()
        {
            try
            {
                var result = new byte[1];           
                int readBytes = Read(result, 0, 1);
                if (readBytes == 1)
                {
                    return (char)result[0];
                }
            }
            catch
            {
            }
            return '\0';
        }

        public override string ReadLine_Null()
        {
            try
            {
                return ReadLine().Trim(new char[] { '\r', '\n' });
            }
            catch
            {
                return null;
            }
        }

        public override System.IO.Stream GetStream()
        {
            if (TcpClient!=null)
                return TcpClient.GetStream();
            return null;
        }

        public override ecErrors Open()
        {
            ecErrors error = ecErrors.NO_ERRORS;
            LastException = null;
            try
            {
                // Redials a dropped or never-connected client to the stored peer; a listener-owned
                // client is skipped here because the listener branch below replaces it.
                if (TcpClient != null && TcpListener == null && !IsConnected() )
                {                    
                    tcpClient.Close();
                    tcpClient = new TcpClient(ip_adres, ip_port);                    
                }
                if (TcpSocket != null && !IsConnected())
                {
                    TcpSocket.Connect(TcpSocket.RemoteEndPoint);
                }
                if (TcpListener != null)
                {
                    // With closeWhenReopen the previous peer is closed before a new one is
                    // accepted; otherwise only the reference is replaced.
                    if (TcpClient != null && closeWhenReopen)
                        TcpClient.Close();

                    TcpListener.Start();            
                    // Blocks until a peer connects, then names the connection after the peer
                    // address.
                    tcpClient = TcpListener.AcceptTcpClient();
                    var name = TcpClient.Client.RemoteEndPoint.ToString();
                    this.Name = name.Remove(name.IndexOf(':'));
                }               
            }
            catch (Exception ex)
            {
                LastException = ex;
                error = ecErrors.CreateConnectionFail;
            }
            return Reopen(error);
        }

        /// <summary>
        /// Always returns NO_ERRORS; the handles stay referenced after closing.
        /// </summary>
        public override ecErrors Close()
        {
            if (TcpClient != null)
            {
                TcpClient.Close();
            }
            if (TcpSocket != null)
            {
                TcpSocket.Close();
            }
            if (TcpListener != null)
            {
                TcpListener.Stop();
            }
            return ecErrors.NO_ERRORS;
        }
    }
}
