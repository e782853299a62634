// Stand-in for the PC Remote cloud relay, a server that cannot be had here. It relays a phone's
// controls and streams to a PC server that is connected to it, on this machine.
//
// Start:  mono teldavik-relay.exe [address [serverPort clientPort]]   (127.0.0.1 61315 61316)
//         mono teldavik-relay.exe --point-server-here [address]  sets the server's CloudAddress
//         setting (HKCU\SOFTWARE\PC Remote\PC Remote) to this relay and exits.
//
// Wire format, on both ports and both ways: a packet is 4 bytes of payload length (big-endian),
// 1 byte of CloudControl (Connect 1, Ping 2, CreateConnection 3, Control 4, ResetConnection 8),
// then the payload: UTF-8 text encrypted with NetworkHandlerCommon.Encrypt.
//
// Server port (the PC server):
//   -> Connect  type|request|serverID|major|minor|machineName|osMajor|osMinor|hashedPassword
//      type 0 (Cloud_Primary) registers serverID:           <- Connect 0 (Connected)
//      another type is the stream connection awaited for request: <- Connect 0, then the relay
//      copies bytes between it and the phone's stream connection until either side closes;
//      an unknown request number:                           <- Connect 3 (Failed), closed
//   -> Ping n                                               <- Ping n
//   <- Control clientID|clientName|control      a phone's control
//   <- CreateConnection type|request|clientID|control       a phone asks for a stream
//   <- ResetConnection                          the phone's primary connection has ended
//
// Client port (the phone):
//   -> Connect  type|request|serverID|major|minor|clientName|clientID|flags|password
//      <- Connect 10 (Cloud_ServerNotConnected) when that server is not connected, then closed
//      <- Connect 4 (AuthenticationFailure) when the password is neither the server's hash nor
//         hashes to it, then closed
//      <- Connect 0 (Connected) otherwise
//   type 0 (Cloud_Primary): -> Control control   goes to the server; -> Ping n  <- Ping n
//   type 1, 2, 3 (Cloud_Webcam, Cloud_Microphone, Cloud_PCScreen): -> Control control  (the
//      stream's control as it is sent on the LAN, e.g. StreamScreen|0 or StreamMicrophone|16000);
//      the server gets CreateConnection, and once its stream connection arrives the phone's
//      connection carries the stream's bytes as on the LAN.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Win32;
using TeldaVik;
using TeldaVikClient.Utilities;

namespace TeldaVikRelay
{
    public class Relay
    {
        private class Server
        {
            public string HashedPassword;
            public NetworkStream Stream;
        }


        private readonly IPAddress address;
        private readonly int serverPort;
        private readonly int clientPort;
        private TcpListener serverListener;
        private TcpListener clientListener;
        private readonly object relayLock = new object();
        private readonly Dictionary<string, Server> servers = new Dictionary<string, Server>();
        private readonly Dictionary<int, TcpClient> pendingStreams = new Dictionary<int, TcpClient>();
        private readonly List<TcpClient> connections = new List<TcpClient>();
        private int nextRequest;

        public Relay(IPAddress address, int serverPort = NetworkHandlerCommon.CLOUD_PORT_SERVER, int clientPort = NetworkHandlerCommon.CLOUD_PORT_CLIENT)
        {
            this.address = address;
            this.serverPort = serverPort;
            this.clientPort = clientPort;
        }

        public static void Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "--point-server-here")
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\PC Remote\PC Remote"))
                {
                    key.SetValue("CloudAddress", args.Length > 1 ? args[1] : "127.0.0.1");
                }
                return;
            }
            Relay relay = new Relay(IPAddress.Parse(args.Length > 0 ? args[0] : "127.0.0.1"),
                args.Length > 2 ? int.Parse(args[1]) : NetworkHandlerCommon.CLOUD_PORT_SERVER,
                args.Length > 2 ? int.Parse(args[2]) : NetworkHandlerCommon.CLOUD_PORT_CLIENT);
            relay.Start();
            Console.Error.WriteLine("relay: listening on {0} ports {1} (servers) and {2} (phones)", relay.address, relay.serverPort, relay.clientPort);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            serverListener = new TcpListener(address, serverPort);
            clientListener = new TcpListener(address, clientPort);
            serverListener.Start();
            clientListener.Start();
            StartThread(() => Accept(serverListener, HandleServer));
            StartThread(() => Accept(clientListener, HandlePhone));
        }

        /// <summary>Stops listening and closes every connection.</summary>
        public void Stop()
        {
            serverListener.Stop();
            clientListener.Stop();
            lock (relayLock)
            {
                foreach (TcpClient connection in connections)
                {
                    connection.Close();
                }
                connections.Clear();
                servers.Clear();
                pendingStreams.Clear();
            }
        }

        private static void StartThread(ThreadStart start)
        {
            Thread thread = new Thread(start);
            thread.IsBackground = true;
            thread.Start();
        }

        private void Accept(TcpListener listener, Action<TcpClient> handle)
        {
            try
            {
                while (true)
                {
                    TcpClient connection = listener.AcceptTcpClient();
                    lock (relayLock)
                    {
                        connections.Add(connection);
                    }
                    StartThread(() =>
                    {
                        try
                        {
                            handle(connection);
                        }
                        catch (Exception)
                        {
                            Close(connection);
                        }
                    });
                }
            }
            catch (SocketException)
            {
                // Stopped.
            }
            catch (ObjectDisposedException)
            {
                // Stopped.
            }
        }

        private void Close(TcpClient connection)
        {
            lock (relayLock)
            {
                connections.Remove(connection);
            }
            connection.Close();
        }

        public static void Write(NetworkStream stream, NetworkHandlerCommon.CloudControl control, string text)
        {
            byte[] packet = CloudHandler.StringToCloudPacket(control, text);
            lock (stream)
            {
                stream.Write(packet, 0, packet.Length);
            }
        }

        /// <summary>One whole packet's text; null when the connection has ended.</summary>
        public static string Read(NetworkStream stream, out NetworkHandlerCommon.CloudControl control)
        {
            control = NetworkHandlerCommon.CloudControl.Unknown;
            byte[] header = ReadExactly(stream, NetworkHandlerCommon.MIN_CLOUD_CONTROL_SIZE);
            if (header == null)
            {
                return null;
            }
            uint length = NetworkHandlerCommon.ReadLength(header);
            if (length > NetworkHandlerCommon.MAX_DATA_HIGH)
            {
                throw new InvalidDataException("Packet too long: " + length);
            }
            byte[] payload = ReadExactly(stream, (int)length);
            if (payload == null)
            {
                return null;
            }
            byte[] packet = new byte[header.Length + payload.Length];
            header.CopyTo(packet, 0);
            payload.CopyTo(packet, header.Length);
            return CloudHandler.CloudPacketToString(packet, packet.Length, out control);
        }

        private static byte[] ReadExactly(NetworkStream stream, int count)
        {
            byte[] buffer = new byte[count];
            int offset = 0;
            while (offset < count)
            {
                int read = stream.Read(buffer, offset, count - offset);
                if (read <= 0)
                {
                    return null;
                }
                offset += read;
            }
            return buffer;
        }

        /// <summary>The fields of the Connect that opens a connection; null, and closed, without one.</summary>
        private string[] ReadConnect(TcpClient connection)
        {
            NetworkHandlerCommon.CloudControl control;
            string text = Read(connection.GetStream(), out control);
            if (text == null || control != NetworkHandlerCommon.CloudControl.Connect)
            {
                Close(connection);
                return null;
            }
            return text.Split(NetworkHandlerCommon.DELIMITER);
        }

        private void HandleServer(TcpClient connection)
        {
            NetworkStream stream = connection.GetStream();
            NetworkHandlerCommon.CloudControl control;
            string text;
            string[] parts = ReadConnect(connection);
            if (parts == null)
            {
                return;
            }
            NetworkHandlerCommon.ConnectionType type = (NetworkHandlerCommon.ConnectionType)int.Parse(parts[0]);
            int request = int.Parse(parts[1]);
            string serverID = parts[2];

            if (type != NetworkHandlerCommon.ConnectionType.Cloud_Primary)
            {
                TcpClient phone;
                lock (relayLock)
                {
                    if (pendingStreams.TryGetValue(request, out phone))
                    {
                        pendingStreams.Remove(request);
                    }
                }
                if (phone == null)
                {
                    Write(stream, NetworkHandlerCommon.CloudControl.Connect, ((int)NetworkHandlerCommon.ConnectResult.Failed).ToString());
                    Close(connection);
                    return;
                }
                Write(stream, NetworkHandlerCommon.CloudControl.Connect, ((int)NetworkHandlerCommon.ConnectResult.Connected).ToString());
                Pipe(connection, phone);
                return;
            }

            Server server = new Server { HashedPassword = parts.Length > 8 ? parts[8] : "", Stream = stream };
            lock (relayLock)
            {
                servers[serverID] = server;
            }
            Console.Error.WriteLine("relay: server {0} ({1}) connected", serverID, parts[5]);
            Write(stream, NetworkHandlerCommon.CloudControl.Connect, ((int)NetworkHandlerCommon.ConnectResult.Connected).ToString());
            try
            {
                while ((text = Read(stream, out control)) != null)
                {
                    if (control == NetworkHandlerCommon.CloudControl.Ping)
                    {
                        Write(stream, NetworkHandlerCommon.CloudControl.Ping, text);
                    }
                }
            }
            finally
            {
                lock (relayLock)
                {
                    Server current;
                    if (servers.TryGetValue(serverID, out current) && current == server)
                    {
                        servers.Remove(serverID);
                    }
                }
                Close(connection);
            }
        }

        private static bool IsPasswordCorrect(string serverHash, string password)
        {
            return serverHash == password || serverHash == NetworkHandlerCommon.GenerateHashedPassword(password);
        }

        private void HandlePhone(TcpClient connection)
        {
            NetworkStream stream = connection.GetStream();
            NetworkHandlerCommon.CloudControl control;
            string text;
            string[] parts = ReadConnect(connection);
            if (parts == null)
            {
                return;
            }
            NetworkHandlerCommon.ConnectionType type = (NetworkHandlerCommon.ConnectionType)int.Parse(parts[0]);
            string serverID = parts[2];
            string clientName = parts[5];
            string clientID = parts[6];
            string password = parts.Length > 8 ? parts[8] : "";

            Server server;
            lock (relayLock)
            {
                servers.TryGetValue(serverID, out server);
            }
            NetworkHandlerCommon.ConnectResult result = server == null ? NetworkHandlerCommon.ConnectResult.Cloud_ServerNotConnected
                : !IsPasswordCorrect(server.HashedPassword, password) ? NetworkHandlerCommon.ConnectResult.AuthenticationFailure
                : NetworkHandlerCommon.ConnectResult.Connected;
            Write(stream, NetworkHandlerCommon.CloudControl.Connect, ((int)result).ToString());
            if (result != NetworkHandlerCommon.ConnectResult.Connected)
            {
                Close(connection);
                return;
            }

            if (type != NetworkHandlerCommon.ConnectionType.Cloud_Primary)
            {
                text = Read(stream, out control);
                if (text == null)
                {
                    Close(connection);
                    return;
                }
                int request;
                lock (relayLock)
                {
                    request = ++nextRequest;
                    pendingStreams[request] = connection;
                }
                Write(server.Stream, NetworkHandlerCommon.CloudControl.CreateConnection, String.Format("{0}|{1}|{2}|{3}", (int)type, request, clientID, text));
                return;
            }

            try
            {
                while ((text = Read(stream, out control)) != null)
                {
                    if (control == NetworkHandlerCommon.CloudControl.Ping)
                    {
                        Write(stream, NetworkHandlerCommon.CloudControl.Ping, text);
                    }
                    else if (control == NetworkHandlerCommon.CloudControl.Control)
                    {
                        Write(server.Stream, NetworkHandlerCommon.CloudControl.Control, String.Format("{0}|{1}|{2}", clientID, clientName, text));
                    }
                }
            }
            finally
            {
                Close(connection);
                try
                {
                    Write(server.Stream, NetworkHandlerCommon.CloudControl.ResetConnection, "");
                }
                catch (Exception)
                {
                    // The server has gone as well.
                }
            }
        }

        /// <summary>Copies bytes both ways until either side closes, then closes both.</summary>
        private void Pipe(TcpClient first, TcpClient second)
        {
            Action<TcpClient, TcpClient> copy = (from, to) =>
            {
                try
                {
                    from.GetStream().CopyTo(to.GetStream());
                }
                catch (Exception)
                {
                }
                Close(first);
                Close(second);
            };
            StartThread(() => copy(second, first));
            copy(first, second);
        }
    }
}
