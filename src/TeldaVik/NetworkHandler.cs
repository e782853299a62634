using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using System.Runtime.InteropServices;
using Microsoft.WindowsAPICodePack.Net;
using SHDocVw;
using TeldaVikClient.Utilities;

namespace TeldaVik
{
    class NetworkHandler
    {
        private bool isStopping;
        private Socket udpSocket;
        private TcpListener tcpListener;
        private MicrophoneHandler microphoneHandler;

        public void Start()
        {
            LogHandler.WriteLine("Starting server");
            killCount = 0;

            StartUdpServer();
            StartTcpServer();

            Directory.CreateDirectory(GetDataDirectory());
        }

        private void StartUdpServer()
        {
            Thread udpControlsThread = new Thread(new ThreadStart(HandleUdpControls));
            udpControlsThread.Name = "UdpControlsThread";
            udpControlsThread.Start();
        }

        private void StartTcpServer()
        {
            Thread tcpControlsThread = new Thread(new ThreadStart(HandleTcpControls));
            tcpControlsThread.Name = "TcpControlsThread";
            tcpControlsThread.Start();
        }

        public void Stop()
        {
            try
            {
                LogHandler.WriteLine("Stopping server");
                isStopping = true;

                if (udpSocket != null)
                {
                    udpSocket.Close();
                }

                if (tcpListener != null)
                {
                    tcpListener.Stop();
                }

                if (microphoneHandler != null)
                {
                    microphoneHandler.StopCurrentStreaming();
                }
            }
            catch (Exception exc)
            {
                LogHandler.WriteLine("An unexpected error occurred while stopping network handler: " + exc.ToString());
            }
        }

        private void KillServer(string errorMessage)
        {
            if (1 == Interlocked.Increment(ref killCount))
            {
                // Give some time to remove icon from tray
                Thread.Sleep(500);

                try
                {
                    // Exit first - if avoided due to UI, then kill application also
                    MethodInvoker closeUIDelegate = new MethodInvoker(Program.mainForm.CloseUI);
                    Program.mainForm.Invoke(closeUIDelegate);
                }
                catch (Exception)
                {
                    Application.Exit();
                }

                MessageBox.Show(errorMessage, "PC Remote Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void InitializeUdpSocket()
        {
            if (udpSocket != null)
            {
                udpSocket.Close();
                udpSocket = null;
            }

            udpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            udpSocket.Bind(new IPEndPoint(IPAddress.Any, PortNumber));

            try
            {
                // Joining multicast group
                MulticastOption multicastOption = new MulticastOption(IPAddress.Parse(NetworkHandlerCommon.MulticastIP));
                udpSocket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, multicastOption);

                // Set TTL
                udpSocket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, 255);

                // Allow to reuse the selected address
                udpSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);

                foreach (NetworkInterface adapter  in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (adapter.NetworkInterfaceType != NetworkInterfaceType.Ethernet &&
                        adapter.NetworkInterfaceType != NetworkInterfaceType.Wireless80211)
                    {
                        continue;
                    }

                    if (adapter.Supports(NetworkInterfaceComponent.IPv4) &&
                       adapter.OperationalStatus == OperationalStatus.Up &&
                       adapter.SupportsMulticast &&
                       (adapter.GetIPProperties().MulticastAddresses.Count > 0))
                    {
                        IPv4InterfaceProperties ipProp = adapter.GetIPProperties().GetIPv4Properties();
                        if (ipProp != null)
                        {
                            udpSocket.SetSocketOption(SocketOptionLevel.IP,
                                                    SocketOptionName.MulticastInterface,
                                                    IPAddress.HostToNetworkOrder(ipProp.Index));
                            break;
                        }
                    }
                }
            }
            catch (SocketException e)
            {
                LogHandler.WriteLine("Check your network connection as multicast has failed. Auto-discovery may not work, so add PC manually by typing its IP address. If the problem persists, restart your PC. Error details: " + e);

                MessageBox.Show("Check your network connection as multicast has failed. Auto-discovery may not work, so add PC manually by typing its IP address. If the problem persists, restart your PC. Error details: " + e, "PC Remote Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void HandleUdpControls()
        {
            try
            {
                // Wait till startup is complete
                Thread.Sleep(1000);
                InitializeUdpSocket();

                EndPoint remoteEP = new IPEndPoint(IPAddress.Any, PortNumber);
                Byte[] packet = new Byte[MaxPacketsize];

                // Start receiving messages and commands
                LogHandler.WriteLine("Waiting for controls");
                while (true)
                {
                    int receiveLen = 0;
                    try
                    {
                        receiveLen = udpSocket.ReceiveFrom(packet, ref remoteEP);
                    }
                    catch (SocketException e)
                    {
                        if (e.SocketErrorCode == SocketError.ConnectionReset)
                        {
                            InitializeUdpSocket();

                            // Retry now
                            receiveLen = udpSocket.ReceiveFrom(packet, ref remoteEP);
                        }
                        else
                        {
                            throw;
                        }
                    }

                    // Parse packet
                    // E.g. 
                    // Packet "Control|192.168.0.100|11111|2471|Connect"
                    // has 3 parts - part before first delimiter i.e. machine name
                    // and part after first delimiter (called control)
                    string control = EncodedPacketToString(packet, receiveLen);

                    // Check if control is meant for us
                    if (NetworkHandlerCommon.SubstringBeforeDelimiter(control).Equals(Program.mainForm.MachineName()))
                    {
                        // Skip machine name and control should have all required data
                        control = NetworkHandlerCommon.SubstringAfterDelimiter(control);

                        // Skip other control ID if it is there
                        if (control.StartsWith("" + SkipControlID + ControlIDDelimiter))
                        {
                            control = NetworkHandlerCommon.SubstringAfterDelimiter(control);
                            control = NetworkHandlerCommon.SubstringAfterDelimiter(control);
                        }

                        if (control.StartsWith("Connect"))
                        {
                            HandleConnect(control, (IPEndPoint)remoteEP);
                        }
                        else
                        {
                            // Enable verbose logging for MouseMove since it's sent continuously
                            if (control.StartsWith("MouseMove") ||
                                control.StartsWith("MouseTo") ||
                                control.StartsWith("KeyPressed") ||
                                control.StartsWith("KeyStrokes") ||
                                control.StartsWith("Ping"))
                            {
                                LogHandler.WriteLineVerbose("Received control: " + control);
                            }
                            else
                            {
                                LogHandler.WriteLine("Received control: " + control);
                            }

                            if (Program.mainForm.IsPasswordProtected())
                            {
                                if (IsClientAuthenticated(((IPEndPoint)remoteEP).Address))
                                {
                                    HandleUdpControlAndPing(control, (IPEndPoint)remoteEP);
                                }
                                else
                                {
                                    LogHandler.WriteLine("Ignored request: Client is not authenticated");
                                    Program.mainForm.ShowBalloon("Ignored request. Reconnect after entering password.");
                                }
                            }
                            else
                            {
                                HandleUdpControlAndPing(control, (IPEndPoint)remoteEP);
                            }
                        }
                    }
                    else if (control.StartsWith("Discover"))
                    {
                        HandleDiscover((IPEndPoint)remoteEP);
                    }
                    else if (NetworkHandlerCommon.SubstringBeforeDelimiter(control).Equals("") &&
                             NetworkHandlerCommon.SubstringAfterDelimiter(control).StartsWith("Connect"))
                    {
                        // (Windows Phone work around)
                        // Packet "|Control|192.168.0.100|11111|2471|Connect"
                        // has 3 parts - part before first delimiter is empty string
                        // and part after first delimiter is control

                        // Skip empty machine name and control is after this
                        control = NetworkHandlerCommon.SubstringAfterDelimiter(control);
                        HandleConnect(control, (IPEndPoint)remoteEP);
                    }
                    else
                    {
                        // Unknown packet, ignore it
                        LogHandler.WriteLine("Unknown packet: " + control);
                    }

                    // Clear packet for reuse
                    for (int i = 0; i < receiveLen; i++)
                    {
                        packet[i] = 0;
                    }
                }
            }
            catch (SocketException e)
            {
                if (e.SocketErrorCode == SocketError.Interrupted || isStopping)
                {
                    // Just exit the loop, no need to do any additional work
                    return;
                }
                else if (e.SocketErrorCode == SocketError.AddressAlreadyInUse)
                {
                    LogHandler.WriteLine("PC Remote server is already running: " + e.ToString());
                    KillServer("PC Remote server is already running. Check for its icon in notification area near clock and its process in Task Manager.");
                }
                else if (e.SocketErrorCode == SocketError.HostUnreachable)
                {
                    LogHandler.WriteLine("PC Remote server is unable to retrieve IP address. Make sure that PC is connected to a network: " + e.ToString());
                    KillServer("PC Remote server is unable to retrieve IP address. Make sure that PC is connected to a network.");
                }
                else if (e.SocketErrorCode == SocketError.AccessDenied || e.NativeErrorCode == 10013)
                {
                    LogHandler.WriteLine("An unexpected error occurred. Follow instructions shown. Exception: " + e.ToString());
                    KillServer("You have encountered a Windows issue. If restarting PC does not help, follow these steps:\nOpen command prompt as administrator\nRun command \"netsh int ip reset\"\nRun command \"netsh winsock reset\"\nRestart PC");
                }
                else
                {
                    LogHandler.WriteLine("An unexpected error occurred: " + e.ToString());
                    KillServer("An unexpected error occurred: " + e.Message);
                }
            }
            catch (Exception e)
            {
                if (!isStopping)
                {
                    LogHandler.WriteLine("An unexpected error occurred: " + e.ToString());
                    KillServer("An unexpected error occurred: " + e.Message);
                }
            }
        }

        private void SendResponse(string response, IPEndPoint remoteEP)
        {
            // Spin till all bytes are sent
            int sendLen = 0;
            
            // First attempt with regular SendTo on first attempt
            Byte[] packet = StringToEncodedPacket(response);
            if (packet.Length > MaxPacketsize)
            {
                LogHandler.WriteLine(String.Format("WARNING: Sending a packet of size ({0}) larger than the limit ({1})", packet.Length, MaxPacketsize));
            }

            int sendPart = udpSocket.SendTo(packet, remoteEP);
            sendLen += sendPart;

            // Spin till all data is sent
            while (sendLen < packet.Length && sendPart > 0)
            { 
                // Resume sending
                sendPart = udpSocket.SendTo(packet, sendLen, packet.Length - sendLen, SocketFlags.None, remoteEP);
                sendLen += sendPart;
            }

            // Do not flood screen with ping messages
            if (!response.StartsWith("Ping"))
            {
                if (sendLen != packet.Length)
                {
                    LogHandler.WriteLine(String.Format("WARNING: Sent client ({0}) a partial response ({1} out of {2} bytes): {3}",
                                                        remoteEP.ToString(),
                                                        sendLen,
                                                        packet.Length,
                                                        response));
                }
                else
                {
                    LogHandler.WriteLine(String.Format("Sent client ({0}) a response: {1}",
                                                        remoteEP.ToString(),
                                                        response));
                }
            }
        }

        private void HandleDiscover(IPEndPoint remoteEP)
        {
            try
            {
                LogHandler.WriteLine("Discover request from " + remoteEP.Address.ToString());

                NetworkHandlerCommon.DiscoverResultFlag discoverResultFlag = NetworkHandlerCommon.DiscoverResultFlag.None;
                
                bool isDomain = false;
                bool isPublic = false;
                GetNetworkType(out isDomain, out isPublic, false);
                if (isDomain)
                {
                    discoverResultFlag |= NetworkHandlerCommon.DiscoverResultFlag.IsDomainNetwork;
                }
                else if (isPublic)
                {
                    discoverResultFlag |= NetworkHandlerCommon.DiscoverResultFlag.IsPublicNetwork;
                }

                if (Program.mainForm.IsPasswordProtected())
                {
                    discoverResultFlag |= NetworkHandlerCommon.DiscoverResultFlag.IsPasswordProtected;
                }

                String response = String.Format("Discover{0}{1}{2}{3}{4}{5}{6}{7}",
                                                ControlIDDelimiter,
                                                (int)discoverResultFlag,
                                                ControlIDDelimiter,
                                                Program.mainForm.MachineName(),
                                                ControlIDDelimiter,
                                                System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major,
                                                ControlIDDelimiter,
                                                System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor);
                
                SendResponse(response, remoteEP);

                // Send one more response just in case some packets are lost by phone due to network status
                Thread.Sleep(100);
                SendResponse(response, remoteEP);
            }
            catch (Exception e)
            {
                LogHandler.WriteLine("An unexpected error occurred: " + e.ToString());
            }
        }

        private void HandleConnect(string control, IPEndPoint remoteEP)
        {
            try
            {
                // Packet structure contains password, major and minor version, client name and purpose 
                string[] controlParts = control.Split(ControlIDDelimiter);
                int clientMajorVersion = int.Parse(controlParts[1]);
                int clientMinorVersion = int.Parse(controlParts[2]);
                string clientPassword = controlParts[3];
                string clientName = controlParts[4];

                NetworkHandlerCommon.ConnectRequestFlag connectRequestFlag = NetworkHandlerCommon.ConnectRequestFlag.None;
                if (controlParts.Length >= 6)
                {
                    connectRequestFlag = (NetworkHandlerCommon.ConnectRequestFlag)int.Parse(controlParts[5]);
                }

                Guid clientID = Guid.Empty;
                if (controlParts.Length >= 7)
                {
                    clientID = Guid.Parse(controlParts[6]);
                }

                LogHandler.WriteLine(String.Format("Connect request from {0}, Name: {1}, Version: {2}.{3}, ID: {4}",
                                                    remoteEP.Address.ToString(),
                                                    clientName,
                                                    clientMajorVersion, clientMinorVersion, clientID));

                if (!String.IsNullOrEmpty(clientPassword))
                {
                    LogHandler.WriteLine("Password was passed but not logged");
                }

                NetworkHandlerCommon.ConnectResult connectResult = NetworkHandlerCommon.ConnectResult.Connected;
                if (clientMajorVersion == System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major)
                {
                    // Check if password is correct
                    if (Program.mainForm.IsPasswordProtected())
                    {
                        if (Program.mainForm.IsHashedPasswordCorrect(clientPassword))
                        {
                            AuthenticateClient(remoteEP.Address);
                        }
                        else
                        {
                            connectResult = NetworkHandlerCommon.ConnectResult.AuthenticationFailure;
                        }
                    }
                }
                else if (clientMajorVersion < System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major)
                {
                    connectResult = NetworkHandlerCommon.ConnectResult.UpdateClient;
                }
                else
                {
                    connectResult = NetworkHandlerCommon.ConnectResult.UpdateServer;
                }

                // Update flow specific information
                NetworkHandlerCommon.ConnectResultFlag connectResultFlag = NetworkHandlerCommon.ConnectResultFlag.None;
                if (connectResult == NetworkHandlerCommon.ConnectResult.Connected)
                {
                    // Hotspot status
                    if (HotspotHandler.IsRunning)
                    {
                        connectResultFlag |= NetworkHandlerCommon.ConnectResultFlag.IsHotspotRunning;
                    }

                    // Internet accessibility status
                    if (!clientID.Equals(Guid.Empty))
                    {
                        bool isInternetAccessEnabled = Program.mainForm.IsServerAccessibleViaInternet() &&
                                                       Program.mainForm.IsClientEnabledForInternetAccess(clientID);
                        if (isInternetAccessEnabled && ((connectRequestFlag & NetworkHandlerCommon.ConnectRequestFlag.IsInternetAccessSupported) == NetworkHandlerCommon.ConnectRequestFlag.IsInternetAccessSupported))
                        {
                            connectResultFlag |= NetworkHandlerCommon.ConnectResultFlag.IsAccessibleViaInternet;
                        }

                        // Update UI on access
                        UpdateInternetAccessibilityDelegate updateDelegate = new UpdateInternetAccessibilityDelegate(Program.mainForm.UpdateInternetAccessibility);
                        Program.mainForm.Invoke(updateDelegate, clientID, clientName, isInternetAccessEnabled);
                    }
                }

                // Format:
                //  Connect
                //  Connect result
                //  MacAddress
                //  Name
                //  Major version - For update check
                //  Minor version - Informational
                //  Windows major version - Mouse support for Win7
                //  Windows minor version - Future use
                //  Connect result flag
                //  Hotkey settings
                //  Server ID
                string response = String.Format("Connect{0}{1}{0}{2}{0}{3}{0}{4}{0}{5}{0}{6}{0}{7}{0}{8}{0}{9}{0}{10}",
                                                ControlIDDelimiter, (int)connectResult,
                                                GetMacAddress(),
                                                Program.mainForm.MachineName(),
                                                System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major,
                                                System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor,
                                                Environment.OSVersion.Version.Major,
                                                Environment.OSVersion.Version.Minor,
                                                (int)connectResultFlag,
                                                HotkeyHandler.GetSettings(),
                                                Program.mainForm.ServerID);

                SendResponse(response, remoteEP);

                if (connectResult == NetworkHandlerCommon.ConnectResult.Connected)
                {
                    Program.mainForm.ShowBalloon("Connected: " + clientName);
                }
                else if (connectResult == NetworkHandlerCommon.ConnectResult.UpdateServer)
                {
                    // Launch update form on the UI thread, whose message loop runs it
                    Program.mainForm.BeginInvoke(new MethodInvoker(delegate
                    {
                        UpdateForm updateForm = new UpdateForm();
                        updateForm.Show();
                    }));
                }
                else if (connectResult == NetworkHandlerCommon.ConnectResult.UpdateClient)
                {
                    Program.mainForm.ShowBalloon("Connected: " + clientName + "\nWARNING: Older version of application is running at phone. Update phone application from Marketplace.");
                }
            }
            catch (Exception e)
            {
                LogHandler.WriteLine("An unexpected error occurred: " + e.ToString());
            }
        }

        private void HandlePing(string control, IPEndPoint remoteEP)
        {
            try
            {
                // Packet structure contains a sequence number
                string[] controlParts = control.Split(ControlIDDelimiter);
                String response = String.Format("Ping{0}{1}", ControlIDDelimiter, controlParts[1]);
                SendResponse(response, remoteEP);
            }
            catch (Exception e)
            {
                LogHandler.WriteLine("An unexpected error occurred: " + e.ToString());
            }
        }

        private void HandleUdpControlAndPing(string control, IPEndPoint remoteEP)
        {
            if (control.StartsWith("Ping"))
            {
                HandlePing(control, remoteEP);
            }
            else
            {
                HandleUdpControl(control);
            }
        }

        public static void HandleUdpControl(string control)
        {
            try
            {
                // Format:
                // Mouse related controls
                // MouseMove|deltaX|deltaY
                //
                // Mouse related controls
                // MouseTo|X|Y
                // X and Y are percentages of screen resolution [0-100].
                //
                // KeyPressed|KeyID
                // KeyID must be international
                //
                // KeyStrokes|MODIFIERS|KEYs
                // MODIFIERS is a combination of ALT=1, CTRL=2, SHIFT=4, WIN=8
                // KEYs is a combination of number keys, alphabet keys, function keys and modifier keys
                // Note: BREAK key is mapped to VK_CANCEL key
                // Note: ATTN key is never mapped.
                // Note: All sequences must be played as a single unit to avoid breaking 
                // modifier+key combos
                //
                // KeyDown|MODIFIERS|KEYs
                // KeyUp|MODIFIERS|KEYs
                // KeyUp or KeyDown with 0s only sends modifier up or down
                //
                // Control|ControlID
                //
                // ResultsPing - no Op
                if (control.StartsWith("MouseMove"))
                {
                    String[] controlParts = control.Split(ControlIDDelimiter);
                    MouseHandler.Move(int.Parse(controlParts[1]), int.Parse(controlParts[2]));
                }
                else if (control.StartsWith("MouseTo"))
                {
                    String[] controlParts = control.Split(ControlIDDelimiter);
                    MouseHandler.To(int.Parse(controlParts[1]), int.Parse(controlParts[2]));
                }
                else if (control.StartsWith("KeyPressed"))
                {
                    // First entry is "KeyPressed", so take the rest as input
                    string keyCode = NetworkHandlerCommon.SubstringAfterDelimiter(control);
                    KeyboardHandler.KeyPressed(keyCode);
                }
                else if (control.StartsWith("KeyStrokes"))
                {
                    String[] controlParts = control.Split(ControlIDDelimiter);

                    // Order is important
                    ushort modifiers = ushort.Parse(controlParts[1]);
                    ushort keyCodes1 = ushort.Parse(controlParts[2]);
                    ushort keyCodes2 = ushort.Parse(controlParts[3]);
                    ushort keyCodes3 = ushort.Parse(controlParts[4]);
                    KeyboardHandler.KeyStrokes(modifiers, keyCodes1, keyCodes2, keyCodes3);
                }
                else if (control.StartsWith("KeyDown"))
                {
                    String[] controlParts = control.Split(ControlIDDelimiter);

                    // Order is important
                    ushort modifiers = ushort.Parse(controlParts[1]);
                    ushort keyCodes1 = ushort.Parse(controlParts[2]);
                    ushort keyCodes2 = ushort.Parse(controlParts[3]);
                    ushort keyCodes3 = ushort.Parse(controlParts[4]);
                    KeyboardHandler.KeyDown(modifiers, keyCodes1, keyCodes2, keyCodes3);
                }
                else if (control.StartsWith("KeyUp"))
                {
                    String[] controlParts = control.Split(ControlIDDelimiter);

                    // Order is important
                    ushort modifiers = ushort.Parse(controlParts[1]);
                    ushort keyCodes1 = ushort.Parse(controlParts[2]);
                    ushort keyCodes2 = ushort.Parse(controlParts[3]);
                    ushort keyCodes3 = ushort.Parse(controlParts[4]);
                    KeyboardHandler.KeyUp(modifiers, keyCodes1, keyCodes2, keyCodes3);
                }
                else if (control.StartsWith("Control"))
                {
                    String[] controlParts = control.Split(ControlIDDelimiter);
                    NetworkHandlerCommon.Control controlID = (NetworkHandlerCommon.Control)(int.Parse(controlParts[1]));
                    switch (controlID)
                    {
                        case NetworkHandlerCommon.Control.MouseLeftClick:
                            MouseHandler.LeftClick();
                            break;
                        case NetworkHandlerCommon.Control.MouseLeftDown:
                            MouseHandler.LeftDown();
                            break;
                        case NetworkHandlerCommon.Control.MouseLeftUp:
                            MouseHandler.LeftUp();
                            break;
                        case NetworkHandlerCommon.Control.MouseRightClick:
                            MouseHandler.RightClick();
                            break;
                        case NetworkHandlerCommon.Control.MouseRightDown:
                            MouseHandler.RightDown();
                            break;
                        case NetworkHandlerCommon.Control.MouseRightUp:
                            MouseHandler.RightUp();
                            break;
                        case NetworkHandlerCommon.Control.MouseCenterClick:
                            MouseHandler.CenterClick();
                            break;
                        case NetworkHandlerCommon.Control.MouseCenterDown:
                            MouseHandler.CenterDown();
                            break;
                        case NetworkHandlerCommon.Control.MouseCenterUp:
                            MouseHandler.CenterUp();
                            break;
                        case NetworkHandlerCommon.Control.SoundMute:
                            MediaHandler.SoundMute();
                            break;
                        case NetworkHandlerCommon.Control.SoundDecrease:
                            MediaHandler.SoundDecrease();
                            break;
                        case NetworkHandlerCommon.Control.SoundIncrease:
                            MediaHandler.SoundIncrease();
                            break;
                        case NetworkHandlerCommon.Control.PowerShutdown:
                            PowerHandler.Shutdown(0);
                            break;
                        case NetworkHandlerCommon.Control.PowerHibernate:
                            PowerHandler.Hibernate();
                            break;
                        case NetworkHandlerCommon.Control.PowerSleep:
                            PowerHandler.Sleep();
                            break;
                        case NetworkHandlerCommon.Control.PowerRestart:
                            PowerHandler.Restart();
                            break;
                        case NetworkHandlerCommon.Control.PowerLogout:
                            PowerHandler.Logout();
                            break;
                        case NetworkHandlerCommon.Control.PowerMonitorOff:
                            PowerHandler.MonitorOff();
                            break;
                        case NetworkHandlerCommon.Control.PowerMonitorOn:
                            PowerHandler.MonitorOn();
                            break;
                        case NetworkHandlerCommon.Control.MediaCenterDiscPlayBack:
                        case NetworkHandlerCommon.Control.MediaCenterGeneral:
                        case NetworkHandlerCommon.Control.MediaCenterMusic:
                        case NetworkHandlerCommon.Control.MediaCenterPicture:
                        case NetworkHandlerCommon.Control.MediaCenterRecordedTV:
                        case NetworkHandlerCommon.Control.MediaCenterVideo:
                        case NetworkHandlerCommon.Control.MediaCenterUp:
                        case NetworkHandlerCommon.Control.MediaCenterDown:
                        case NetworkHandlerCommon.Control.MediaCenterLeft:
                        case NetworkHandlerCommon.Control.MediaCenterRight:
                        case NetworkHandlerCommon.Control.MediaCenterBack:
                        case NetworkHandlerCommon.Control.MediaCenterEnter:
                        case NetworkHandlerCommon.Control.MediaCenterPageUp:
                        case NetworkHandlerCommon.Control.MediaCenterPageDown:
                            MediaCenterHandler.HandleCommand(controlID);
                            break;
                        case NetworkHandlerCommon.Control.MediaNextTrack:
                            MediaHandler.MediaNextTrack();
                            break;
                        case NetworkHandlerCommon.Control.MediaPreviousTrack:
                            MediaHandler.MediaPreviousTrack();
                            break;
                        case NetworkHandlerCommon.Control.MediaStop:
                            MediaHandler.MediaStop();
                            break;
                        case NetworkHandlerCommon.Control.MediaPlayPause:
                            MediaHandler.MediaPlayPause();
                            break;
                        case NetworkHandlerCommon.Control.MediaPlay:
                            MediaHandler.MediaPlay();
                            break;
                        case NetworkHandlerCommon.Control.MediaPause:
                            MediaHandler.MediaPause();
                            break;
                        case NetworkHandlerCommon.Control.MediaRecord:
                            MediaHandler.MediaRecord();
                            break;
                        case NetworkHandlerCommon.Control.MediaFastForward:
                            MediaHandler.MediaFastForward();
                            break;
                        case NetworkHandlerCommon.Control.MediaRewind:
                            MediaHandler.MediaRewind();
                            break;
                        case NetworkHandlerCommon.Control.MediaChannelUp:
                            MediaHandler.MediaChannelUp();
                            break;
                        case NetworkHandlerCommon.Control.MediaChannelDown:
                            MediaHandler.MediaChannelDown();
                            break;
                        case NetworkHandlerCommon.Control.WebcamStop:
                            WebcamHandler.Stop();
                            break;
                        case NetworkHandlerCommon.Control.ServerUpdate:
                            MainForm.LaunchUpdate();
                            break;
                        default:
                            LogHandler.WriteLine("Unknown control: " + controlID);
                            break;
                    }
                }
                else if (control.StartsWith("Disconnect"))
                {
                    String[] controlParts = control.Split(ControlIDDelimiter);
                    string clientName = controlParts[1];
                    LogHandler.WriteLine("Disconnected: " + clientName);
                    Program.mainForm.ShowBalloon("Disconnected: " + clientName);
                }
                else if (control.StartsWith("CommandSetFocus"))
                {
                    String[] controlParts = control.Split(ControlIDDelimiter);
                    CommandHandler.SetFocus(controlParts[1], "");
                }
                else if (control.StartsWith("CommandSetWindowFocus"))
                {
                    String[] controlParts = control.Split(ControlIDDelimiter);
                    string windowName = controlParts[1];
                    string windowClassName = controlParts[2];
                    CommandHandler.SetFocus(windowName, windowClassName);
                }
                else if (control.StartsWith("CommandSetProcessFocus"))
                {
                    String[] controlParts = control.Split(ControlIDDelimiter);
                    string processName = controlParts[1];
                    CommandHandler.SetProcessFocus(processName);
                }
                else if (control.StartsWith("CommandPowerShutdown"))
                {
                    String[] controlParts = control.Split(ControlIDDelimiter);
                    int timeout = int.Parse(controlParts[1]);
                    PowerHandler.Shutdown(timeout);
                }
                else if (control.StartsWith("CommandIERefresh"))
                {
                    if (ieWindow != null && ieWindow.Visible)
                    {
                        object obj = 0;
                        ieWindow.Refresh2(ref obj);
                    }
                }
                else if (control.StartsWith("CommandIEFullScreen"))
                {
                    if (ieWindow != null)
                    {
                        if (ieWindow.FullScreen)
                        {
                            ieWindow.FullScreen = false;
                        }
                        else
                        {
                            ieWindow.FullScreen = true;
                        }
                    }
                }
                else if (control.StartsWith("CommandOpenBrowser"))
                {
                    String[] controlParts = control.Split(ControlIDDelimiter);
                    if (CommandHandler.IsIEDefaultBrowser())
                    {
                        if (ieWindow != null)
                        {
                            try
                            {
                                // Open in existing window - check if window is still visible
                                if (ieWindow.Visible)
                                {
                                    object flags = "_top";
                                    object targetFrameName = null;
                                    object postData = null;
                                    object headers = null;
                                    ieWindow.Navigate(controlParts[1], ref flags, ref targetFrameName, ref postData, ref headers);
                                    return;
                                }
                            }
                            catch (COMException)
                            {
                                // Window is already closed - open new window
                                ieWindow = null;
                            }
                        }

                        // Open new window
                        CommandHandler.OpenIE(controlParts[1], out ieWindow);
                    }
                    else
                    {
                        CommandHandler.OpenDefaultBrowser(controlParts[1]);
                    }
                }
                else if (control.StartsWith("CommandOpenFile"))
                {
                    String[] controlParts = control.Split(ControlIDDelimiter);

                    // Separate filename and command line.
                    if (controlParts.Length >= 3)
                    {
                        CommandHandler.OpenFile(controlParts[1], controlParts[2]);
                    }
                    else
                    {
                        CommandHandler.OpenFile(controlParts[1], "");
                    }
                }
                else if (control.StartsWith("CommandOpenApplication"))
                {
                    String[] controlParts = control.Split(ControlIDDelimiter);
                    CommandHandler.OpenApplication(controlParts[1]);
                }
                else if (control.StartsWith("CommandZuneOpenPlaylist"))
                {
                    String[] controlParts = control.Split(ControlIDDelimiter);
                    ZuneHandler.ZuneOpenPlaylist(controlParts[1]);
                }
                else if (control.StartsWith("CommandZuneOpenSong"))
                {
                    String[] controlParts = control.Split(ControlIDDelimiter);
                    ZuneHandler.ZuneOpenSong(controlParts[1]);
                }
                else if (control.StartsWith("HotkeyPressed"))
                {
                    String[] controlParts = control.Split(ControlIDDelimiter);
                    HotkeyHandler.Pressed(int.Parse(controlParts[1]));
                }
                else if (control.StartsWith("EnableInternetAccessibility"))
                {
                    String[] controlParts = control.Split(ControlIDDelimiter);

                    // Update UI on access
                    UpdateInternetAccessibilityDelegate updateDelegate = new UpdateInternetAccessibilityDelegate(Program.mainForm.UpdateInternetAccessibility);
                    Program.mainForm.Invoke(updateDelegate, Guid.Parse(controlParts[1]), controlParts[2], true);
                }
                else if (control.StartsWith("DisableInternetAccessibility"))
                {
                    String[] controlParts = control.Split(ControlIDDelimiter);

                    // Update UI on access
                    UpdateInternetAccessibilityDelegate updateDelegate = new UpdateInternetAccessibilityDelegate(Program.mainForm.UpdateInternetAccessibility);
                    Program.mainForm.Invoke(updateDelegate, Guid.Parse(controlParts[1]), controlParts[2], false);
                }
                else if (!control.StartsWith("ResultsPing"))
                {
                    LogHandler.WriteLine("Unknown control: " + control);
                }
            }
            catch (Exception e)
            {
                LogHandler.WriteLine("An unexpected error occurred: " + e.ToString());
            }
        }

        private void ie_WindowClosing(bool IsChildWindow, ref bool Cancel)
        {
            ieWindow = null;
        }

        private void HandleTcpControls()
        {
            try
            {
                // Wait till startup is complete
                Thread.Sleep(1000);

                tcpListener = new TcpListener(IPAddress.Any, PortNumber);
                tcpListener.Start();

                // Start bombing messages
                while (true)
                {
                    TcpClient client = tcpListener.AcceptTcpClient();
                    if (!IsTcpClientAllowed(client))
                    {
                        LogHandler.WriteLine("Ignored request: Client is not authenticated");
                        client.Close();
                        continue;
                    }

                    ThreadPool.QueueUserWorkItem(HandleTcpControl, client);
                }
            }
            catch (SocketException e)
            {
                if (e.SocketErrorCode == SocketError.Interrupted || isStopping)
                {
                    // Just exit the loop, no need to do any additional work
                    return;
                }
                else if (e.SocketErrorCode == SocketError.AddressAlreadyInUse)
                {
                    LogHandler.WriteLine("PC Remote server is already running: " + e.ToString());
                    KillServer("PC Remote server is already running. Check for its icon in notification area near clock and its process in Task Manager.");
                }
                else if (e.SocketErrorCode == SocketError.AccessDenied)
                {
                    LogHandler.WriteLine("An unexpected error occurred: " + e.ToString());
                    KillServer("Due to some Windows bug, its network stack didn't clean-up. Plesae follow these instructions: Open command prompt as administrator and run command \"netsh int ip reset\", then run command \"netsh winsock reset\" and then restart PC.");
                }
                else
                {
                    LogHandler.WriteLine("An unexpected error occurred: " + e.ToString());
                    KillServer("An unexpected error occurred: " + e.Message);
                }
            }
            catch (Exception e)
            {
                if (!isStopping)
                {
                    LogHandler.WriteLine("An unexpected error occurred: " + e.ToString());
                    KillServer("An unexpected error occurred: " + e.Message);
                }
            }
        }

        public void HandleTcpControl(object objClient)
        {
            TcpClient client = null;
            NetworkStream networkStream = null;

            try
            {
                client = (TcpClient)objClient;

                // Retrieves the NetworkStream used to send and receive data over a socket connection.
                networkStream = client.GetStream();

                // Read the data sent by the client.
                Byte[] packet = new Byte[MaxTcpPacketsize];
                int receiveLen = networkStream.Read(packet, 0, packet.Length);
                if (receiveLen > 0)
                {
                    string control = EncodedPacketToString(packet, receiveLen);
                    if (control.StartsWith("SendFileToPC"))
                    {
                        LogHandler.WriteLine("Received control: " + control);
                        if (Program.mainForm.IsPasswordProtected())
                        {
                            string[] controlParts = control.Split(ControlIDDelimiter);
                            string remoteFileName = Path.GetFileName(controlParts[1]);
                            string localFileName = GetDataDirectory() + "\\" + remoteFileName;
                            long fileSize = long.Parse(controlParts[3]);

                            // Read one more packet and open the file
                            long totalReadLen = 0;
                            using (FileStream fileStream = new FileStream(localFileName, FileMode.Create, FileAccess.Write, FileShare.Write))
                            {
                                receiveLen = networkStream.Read(packet, 0, packet.Length);
                                while (receiveLen > 0 && totalReadLen < fileSize)
                                {
                                    totalReadLen += receiveLen;
                                    fileStream.Write(packet, 0, receiveLen);

                                    if (totalReadLen < fileSize)
                                    {
                                        receiveLen = networkStream.Read(packet, 0, packet.Length);
                                    }
                                };
                            }

                            // Open
                            if (controlParts[2].Equals("Open"))
                            {
                                CommandHandler.OpenFile(localFileName, "");
                            }
                        }
                        else
                        {
                            byte[] response = StringToRawPacket("ErrorServerNotPasswordProtected");
                            networkStream.Write(response, 0, response.Length);
                        }
                    }
                    else if (control.StartsWith("StreamScreen"))
                    {
                        LogHandler.WriteLine("Received control: " + control);
                        HandleStreamScreen(networkStream, control);
                    }
                    else if (control.StartsWith("QueryScreen"))
                    {
                        LogHandler.WriteLineVerbose("Received control: " + control);

                        int screenCount = 1;
                        int monitorNumber = 0;

                        // Parse monitor number for multi-monitor support
                        // QueryScreen|5 -> Query monitor number 5
                        string[] controlParts = control.Split(ControlIDDelimiter);
                        if (controlParts.Length >= 2)
                        {
                            try
                            {
                                monitorNumber = int.Parse(controlParts[1]);
                            }
                            catch
                            {
                                // Pass invalid values unchanged so that UI is informed
                                // that invalid value is passed.
                                //
                                // Valid values are handled later on.
                            }
                        }

                        using (MemoryStream memoryStream = ScreenHandler.CaptureScreen(monitorNumber, out screenCount))
                        {
                            if (control.StartsWith("QueryScreenWithTimestamp"))
                            {
                                // Send the number of screens
                                byte[] screenCountPacket = StringToEncodedPacket(screenCount.ToString() + DateTime.Now.ToString("hh:mm:ss tt", DateTimeFormatInfo.InvariantInfo));
                                networkStream.Write(screenCountPacket, 0, screenCountPacket.Length);
                                networkStream.Flush();

                                // Let the client consume screen count packet as separate
                                // Some PCs send it far too fast
                                Thread.Sleep(10);
                            }

                            // Write screen cap
                            networkStream.Write(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
                        }
                    }
                    else if (control.StartsWith("StreamWebcam"))
                    {
                        LogHandler.WriteLine("Received control: " + control);
                        HandleStreamWebcam(networkStream);
                    }
                    else if (control.StartsWith("QueryWebcam"))
                    {
                        LogHandler.WriteLineVerbose("Received control: " + control);
                        if (!Program.mainForm.WebcamDisabled)
                        {
                            if (Program.mainForm.webcamHandler != null)
                            {
                                using (MemoryStream memoryStream = Program.mainForm.webcamHandler.QueryCapturedFrame())
                                {
                                    if (memoryStream != null)
                                    {
                                        // Send timestamp
                                        byte[] timestampPacket = StringToEncodedPacket(DateTime.Now.ToString("hh:mm:ss tt", DateTimeFormatInfo.InvariantInfo));
                                        networkStream.Write(timestampPacket, 0, timestampPacket.Length);

                                        // Write screen cap
                                        if (memoryStream != null)
                                        {
                                            networkStream.Flush();

                                            // Let the client consume timestamp packet as separate
                                            // Some PCs send it far too fast
                                            Thread.Sleep(10);

                                            networkStream.Write(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
                                        }
                                    }
                                    else
                                    {
                                        LogHandler.WriteLineVerbose("Memory stream is null");
                                    }
                                }
                            }
                        }
                        else
                        {
                            LogHandler.WriteLineVerbose("Webcam support is disabled");
                        }
                    }
                    else if (control.StartsWith("StreamMicrophone"))
                    {
                        LogHandler.WriteLine("Received control: " + control);
                        if (!Program.mainForm.MicrophoneDisabled)
                        {
                            // Stream
                            String[] controlParts = control.Split(ControlIDDelimiter);
                            microphoneHandler = new MicrophoneHandler();
                            microphoneHandler.StartStreaming(networkStream, controlParts[1]);
                        }
                        else
                        {
                            LogHandler.WriteLineVerbose("Microphone support is disabled");
                        }
                    }
                    else if (control.StartsWith("CommandGetProcesses"))
                    {
                        LogHandler.WriteLine("Received control: " + control);
                        byte[] response = StringToRawPacket(String.Format("CommandGetProcesses{0}{1}",
                                                                          ControlIDDelimiter,
                                                                          CommandHandler.GetProcesses()));
                        networkStream.Write(response, 0, response.Length);
                    }
                    else if (control.StartsWith("CommandGetDrives"))
                    {
                        LogHandler.WriteLine("Received control: " + control);

                        // Drive identifier
                        int driveIdentifier = 0;
                        string driveNames = CommandHandler.GetDrives(ref driveIdentifier);

                        // Send data
                        byte[] response = StringToRawPacket(String.Format("CommandGetDrives{0}{1}",
                                                                          ControlIDDelimiter,
                                                                          driveNames));

                        networkStream.Write(response, 0, response.Length);
                    }
                    else if (control.StartsWith("CommandGetLibraries"))
                    {
                        LogHandler.WriteLine("Received control: " + control);

                        // Send data
                        byte[] response = StringToRawPacket(String.Format("CommandGetLibraries{0}{1}",
                                                                           ControlIDDelimiter,
                                                                           CommandHandler.GetLibraries()));

                        networkStream.Write(response, 0, response.Length);
                    }
                    else if (control.StartsWith("CommandGetDirectories"))
                    {
                        LogHandler.WriteLine("Received control: " + control);
                        String[] controlParts = control.Split(ControlIDDelimiter);

                        // Send directory names and identifier at once
                        int dirIdentifier = 0;
                        string directoryNames = CommandHandler.GetDirectories(controlParts[1], out dirIdentifier);

                        // Send data
                        byte[] response = StringToRawPacket(String.Format("CommandGetDirectories{0}{1}{2}{3}",
                                                                           ControlIDDelimiter,
                                                                           dirIdentifier,
                                                                           ControlIDDelimiter,
                                                                           directoryNames));
                        networkStream.Write(response, 0, response.Length);
                    }
                    else if (control.StartsWith("CommandGetFiles"))
                    {
                        LogHandler.WriteLine("Received control: " + control);
                        String[] controlParts = control.Split(ControlIDDelimiter);

                        // Send directory names and identifier at once
                        int dirIdentifier = 0;
                        string fileNames = CommandHandler.GetFiles(controlParts[1], out dirIdentifier);

                        // Send data
                        byte[] response = StringToRawPacket(String.Format("CommandGetFiles{0}{1}{2}{3}",
                                                                          ControlIDDelimiter,
                                                                          dirIdentifier,
                                                                          ControlIDDelimiter,
                                                                          fileNames));
                        networkStream.Write(response, 0, response.Length);
                    }
                    else if (control.StartsWith("CommandLibraryFolders"))
                    {
                        LogHandler.WriteLine("Received control: " + control);
                        String[] controlParts = control.Split(ControlIDDelimiter);

                        // Send library folder names and identifier at once
                        int libIdentifier = 0;
                        string libFolders = CommandHandler.GetLibraryFolders(controlParts[1], out libIdentifier);

                        // Send data
                        byte[] response = StringToRawPacket(String.Format("CommandLibraryFolders{0}{1}{2}{3}",
                                                           ControlIDDelimiter,
                                                           libIdentifier,
                                                           ControlIDDelimiter,
                                                           libFolders));
                        networkStream.Write(response, 0, response.Length);
                    }
                    else if (control.StartsWith("SendFileToPhone"))
                    {
                        LogHandler.WriteLine("Received control: " + control);
                        if (Program.mainForm.IsPasswordProtected())
                        {
                            String[] controlParts = control.Split(ControlIDDelimiter);
                            string remoteFile = controlParts[1];

                            // Open stream, get file size and send packets
                            using (FileStream fileStream = new FileStream(remoteFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                            {
                                long totalLen = fileStream.Length;
                                long sendLen = 0;
                                int writeLen = 1;

                                while (totalLen > 0 && writeLen > 0)
                                {
                                    writeLen = fileStream.Read(packet, 0, packet.Length);
                                    networkStream.Write(packet, 0, writeLen);

                                    sendLen += writeLen;
                                    totalLen -= writeLen;
                                }
                            }
                        }
                        else
                        {
                            // Return error
                            byte[] response = StringToRawPacket("ErrorServerNotPasswordProtected");
                            networkStream.Write(response, 0, response.Length);
                        }
                    }
                    else if (control.StartsWith("CommandZuneGetPlaylists"))
                    {
                        LogHandler.WriteLine("Received control: " + control);
                        String[] controlParts = control.Split(ControlIDDelimiter);

                        // Send structured data now
                        int identifier = 0;
                        string playlists = ZuneHandler.ZuneGetPlalists(out identifier);

                        // Send data
                        byte[] response = StringToRawPacket(String.Format("CommandZuneGetPlaylists{0}{1}{2}{3}",
                                                                          ControlIDDelimiter,
                                                                          identifier,
                                                                          ControlIDDelimiter,
                                                                          playlists));

                        networkStream.Write(response, 0, response.Length);
                    }
                    else if (control.StartsWith("CommandZuneGetPlaylistSongs"))
                    {
                        LogHandler.WriteLine("Received control: " + control);
                        String[] controlParts = control.Split(ControlIDDelimiter);

                        // Send structured data now
                        int identifier = 0;
                        string songs = ZuneHandler.ZuneGetPlaylistSongs(controlParts[1], out identifier);

                        // Send data
                        byte[] response = StringToRawPacket(String.Format("CommandZuneGetPlaylistSongs{0}{1}{2}{3}",
                                                                          ControlIDDelimiter,
                                                                          identifier,
                                                                          ControlIDDelimiter,
                                                                          songs));
                        networkStream.Write(response, 0, response.Length);
                    }
                    else
                    {
                        LogHandler.WriteLine("Unknown control: " + control);
                    }
                }
            }
            catch (Exception e)
            {
                if (!isStopping)
                {
                    LogHandler.WriteLine("An unexpected error occurred: " + e.ToString());
                }
            }
            finally
            {
                if (networkStream != null)
                {
                    networkStream.Close();
                }

                if (client != null)
                {
                    client.Close();
                }

                LogHandler.WriteLine("Exiting HandleTcpControl");
            }
        }

        public static void HandleFile(NetworkStream networkStream)
        {

        }

        public static void HandleStreamScreen(NetworkStream networkStream, string control)
        {
            // Write screen capture
            int screenCount = 1;

            // Parse monitor number
            int monitorNumber = 0;
            String[] controlParts = control.Split(ControlIDDelimiter);
            monitorNumber = int.Parse(controlParts[1]);

            byte[] buffer = new byte[MaxTcpPacketsize];
            byte[] packet = new byte[NetworkHandlerCommon.SCREEN_HEADER_LENGTH];

            bool clientDisconnected = false;
            do
            {
                try
                {
                    using (MemoryStream memoryStream = ScreenHandler.CaptureScreen(monitorNumber, out screenCount))
                    {
                        if (memoryStream != null && memoryStream.Length > 0)
                        {
                            // Write command length and number of screens
                            NetworkHandlerCommon.WriteLength(packet, (uint)memoryStream.Length);
                            packet[4] = (byte)screenCount;

                            // Write timestamp
                            string timestamp = DateTime.Now.ToString("hh:mm:ss tt", DateTimeFormatInfo.InvariantInfo);
                            byte[] timestampPacket = StringToRawPacket(timestamp);
                            timestampPacket.CopyTo(packet, 5);

                            // Write header
                            networkStream.Write(packet, 0, packet.Length);

                            // Write body
                            networkStream.Write(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);

                            // Read for next monitor
                            int receiveLen = networkStream.Read(buffer, 0, buffer.Length);

                            // If we don't get anything back, terminate
                            if (receiveLen > 0)
                            {
                                // Format: StreamScreen
                                String responseControl = EncodedPacketToString(buffer, receiveLen);
                                if (!responseControl.StartsWith("StreamScreen"))
                                {
                                    clientDisconnected = true;
                                }
                                else
                                {
                                    // Parse monitor number
                                    controlParts = responseControl.Split(ControlIDDelimiter);
                                    monitorNumber = int.Parse(controlParts[1]);
                                }
                            }
                            else
                            {
                                clientDisconnected = true;
                            }
                        }
                        else
                        {
                            LogHandler.WriteLine("Screen stream is empty");
                            clientDisconnected = true;
                        }
                    }
                }
                catch (Exception)
                {
                    clientDisconnected = true;
                }
            } while (!clientDisconnected);
        }

        public static void HandleStreamWebcam(NetworkStream networkStream)
        {
            byte[] buffer = new byte[MaxTcpPacketsize];
            if (!Program.mainForm.WebcamDisabled)
            {
                byte[] packet = new byte[NetworkHandlerCommon.WEBCAM_HEADER_LENGTH];
                bool clientDisconnected = false;
                bool retryCamera = true;
                do
                {
                    try
                    {
                        using (MemoryStream memoryStream = Program.mainForm.webcamHandler.QueryCapturedFrame())
                        {
                            if (memoryStream != null && memoryStream.Length > 0)
                            {
                                // Write command length
                                NetworkHandlerCommon.WriteLength(packet, (uint)memoryStream.Length);

                                // Write timestamp
                                string timestamp = DateTime.Now.ToString("hh:mm:ss tt", DateTimeFormatInfo.InvariantInfo);
                                byte[] timestampPacket = StringToRawPacket(timestamp);
                                timestampPacket.CopyTo(packet, 4);

                                // Write header
                                networkStream.Write(packet, 0, packet.Length);

                                // Write body
                                networkStream.Write(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);

                                // Read for control
                                int receiveLen = networkStream.Read(buffer, 0, buffer.Length);

                                // If we don't get anything back, terminate
                                if (receiveLen > 0)
                                {
                                    // Format: StreamWebcam, but don't do anything with it
                                    String control = EncodedPacketToString(buffer, receiveLen);
                                    if (!control.StartsWith("StreamWebcam"))
                                    {
                                        clientDisconnected = true;
                                    }
                                }
                                else
                                {
                                    clientDisconnected = true;
                                }
                            }
                            else
                            {
                                LogHandler.WriteLine("Webcam stream is empty");
                                if (retryCamera)
                                {
                                    // Camera might be sleeping
                                    LogHandler.WriteLine("Retrying one more time after a second");
                                    Thread.Sleep(1000);
                                    retryCamera = false;
                                }
                                else
                                {
                                    clientDisconnected = true;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        clientDisconnected = true;
                    }
                } while (!clientDisconnected);

                // Stop receiving frames - otherwise webcam light stays on
                WebcamHandler.Stop();
            }
            else
            {
                LogHandler.WriteLine("Webcam support is disabled");
            }
        }

        private bool IsClientAuthenticated(IPAddress clientIP)
        {
            return Program.mainForm.AuthenticatedClients.Contains(clientIP);
        }

        private bool IsTcpClientAllowed(TcpClient client)
        {
            try
            {
                if (!Program.mainForm.IsPasswordProtected())
                {
                    return true;
                }

                IPEndPoint remoteEP = client.Client.RemoteEndPoint as IPEndPoint;
                return remoteEP != null && IsClientAuthenticated(remoteEP.Address);
            }
            catch (Exception e)
            {
                LogHandler.WriteLine("An unexpected error occurred: " + e.ToString());
                return false;
            }
        }

        private void AuthenticateClient(IPAddress clientIP)
        {
            if (!Program.mainForm.AuthenticatedClients.Contains(clientIP))
            {
                Program.mainForm.AuthenticatedClients.Add(clientIP);
            }
        }

        public static void GetNetworkType(out bool isDomain, out bool isPublic, bool doLogging)
        {
            isDomain = false;
            isPublic = false;
            try
            {
                NetworkCollection networks = NetworkListManager.GetNetworks(NetworkConnectivityLevels.Connected);
                foreach (Network network in networks)
                {
                    if (network.Category == NetworkCategory.Authenticated)
                    {
                        isDomain = true;
                    }
                    else if (network.Category == NetworkCategory.Public)
                    {
                        isPublic = true;
                    }

                    if (doLogging)
                    {
                        LogHandler.WriteLine("Network Type: " + network.Category.ToString());
                    }
                }
            }
            catch
            {
            }
        }

        public static void GetIPv4Addresses(out IEnumerable<IPAddress> ipv4Addresses, out IEnumerable<IPAddress> ipv4Netmasks)
        {
            List<IPAddress> addresses = new List<IPAddress>();
            List<IPAddress> netmasks = new List<IPAddress>();

            // Make a list of all IP addresses
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (adapter.NetworkInterfaceType != NetworkInterfaceType.Ethernet &&
                    adapter.NetworkInterfaceType != NetworkInterfaceType.Wireless80211)
                {
                    continue;
                }

                if (adapter.Supports(NetworkInterfaceComponent.IPv4) &&
                    adapter.OperationalStatus == OperationalStatus.Up &&
                    adapter.SupportsMulticast &&
                    (adapter.GetIPProperties().MulticastAddresses.Count > 0))
                {
                    IPInterfaceProperties ipProperites = adapter.GetIPProperties();
                    foreach (UnicastIPAddressInformation unicast in ipProperites.UnicastAddresses)
                    {
                        if (unicast.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            addresses.Add(unicast.Address);
                            netmasks.Add(unicast.IPv4Mask);
                        }
                    }
                }
            }

            ipv4Addresses = addresses;
            ipv4Netmasks = netmasks;
        }

        public static IPAddress GetNetworkAddress(IPAddress ipAddress, IPAddress netmask)
        {
            byte[] ipAddressBytes = ipAddress.GetAddressBytes();
            byte[] netmaskBytes = netmask.GetAddressBytes();

            for (int i = 0; i < ipAddressBytes.Length; i++)
            {
                ipAddressBytes[i] = (byte)(ipAddressBytes[i] & (netmaskBytes[i]));
            }

            return new IPAddress(ipAddressBytes);
        }

        private string GetMacAddress()
        {
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (adapter.NetworkInterfaceType != NetworkInterfaceType.Ethernet &&
                    adapter.NetworkInterfaceType != NetworkInterfaceType.Wireless80211)
                {
                    continue;
                }

                if (adapter.Supports(NetworkInterfaceComponent.IPv4) &&
                    adapter.OperationalStatus == OperationalStatus.Up &&
                    adapter.SupportsMulticast &&
                    (adapter.GetIPProperties().MulticastAddresses.Count > 0))
                {
                    IPInterfaceProperties ipProperites = adapter.GetIPProperties();
                    foreach (UnicastIPAddressInformation unicast in ipProperites.UnicastAddresses)
                    {
                        if (unicast.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            return adapter.GetPhysicalAddress().ToString();
                        }
                    }
                }
            }

            return "";
        }

        public static string EncodedPacketToString(byte[] packet, int count)
        {
            return EncodedPacketToString(packet, 0, count);
        }

        public static string EncodedPacketToString(byte[] packet, int index, int count)
        {
            string str;
            try
            {
                str = Encoding.UTF8.GetString(Convert.FromBase64String(Encoding.UTF8.GetString(packet, index, count).TrimEnd('\0')));
            }
            catch (Exception e)
            {
                LogHandler.WriteLine("WARNING: Couldn't convert received packet, exception: " + e.ToString());
                str = "";
            }

            return str;
        }

        public static byte[] StringToEncodedPacket(string str)
        {
            return Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes(str)));
        }

        public static string RawPacketToString(byte[] packet, int index, int count)
        {
            string str;
            try
            {
                str = Encoding.UTF8.GetString(packet, index, count).TrimEnd('\0');
            }
            catch (Exception e)
            {
                LogHandler.WriteLine("WARNING: Couldn't convert received packet, exception: " + e.ToString());
                str = "";
            }

            return str;
        }

        public static byte[] StringToRawPacket(string str)
        {
            return Encoding.UTF8.GetBytes(str);
        }

        public static string GetDataDirectory()
        {
            DirectoryInfo di = new DirectoryInfo(Application.UserAppDataPath);
            return Path.Combine(di.Parent.FullName, "Data");
        }

        private const int PortNumber = NetworkHandlerCommon.PORT;
        private const int MaxPacketsize = NetworkHandlerCommon.MAX_DATA;
        private const int MaxTcpPacketsize = NetworkHandlerCommon.MAX_DATA_HIGH;
        private const char ControlIDDelimiter = NetworkHandlerCommon.DELIMITER;
        private const int SkipControlID = 3;

        // Quick hack: Use ints since we currently take care of 32-bit only
        private static int killCount = 0;

        public static InternetExplorer ieWindow = null;
        public static IntPtr WindowHandle = IntPtr.Zero;

        private delegate void UpdateInternetAccessibilityDelegate(Guid clientID, string clientName, bool enable);
    }
}
