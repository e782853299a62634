/*
 * The main window of the server. Its constructor builds the controls, lets only one copy of the
 * process run, and reads per-user settings from one registry key to fill each settings tab. It
 * starts the network listener only if all of that succeeded. Each tab (password, internet access
 * with its per-client allow list, hotspot, microphone, webcam, custom remote keys) reads its
 * values at startup and writes them back when its control changes. Other classes call the public
 * methods to check the password or client list and to push status text into labels. Closing the
 * window only hides it; CloseUI is the path that stops the cloud parts and exits.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using TeldaVikClient.Utilities;
using System.Diagnostics;
using System.Net;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.WindowsAPICodePack.Net;

namespace TeldaVik
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Created only after the constructor's setup has set Initialized. FormClosing stops it for
        /// any close that is not a user close.
        /// </summary>
        NetworkHandler networkHandler;
        /// <summary>
        /// Non-null only while internet access is on. InitializeCloudHandler replaces it and
        /// DeinitializeCloudHandler stops it and sets it to null, so ReInitializeCloudHandler
        /// treats null as "not running".
        /// </summary>
        CloudHandler cloudHandler;
        /// <summary>
        /// Created only when the registry value CloudMonitor is "Enable"; otherwise it stays null
        /// and the monitor tab is removed, which is why CloseUI checks for null.
        /// </summary>
        CloudMonitor cloudMonitor;
        ScreenHandler screenHandler;
        /// <summary>
        /// Stays null when the registry disables the webcam feature, because InitializeWebcamTab
        /// returns before creating it.
        /// </summary>
        public WebcamHandler webcamHandler;

        /// <summary>
        /// Set true only as the last step of the constructor's main try block, and cleared by
        /// CloseUI and by a failed network start; it decides whether the network listener is
        /// started.
        /// </summary>
        public bool Initialized = false;
        /// <summary>
        /// Set, together with removing the tab, only when the registry value for the feature is
        /// "Disable" (compared without regard to case).
        /// </summary>
        public bool MicrophoneDisabled = false;
        public bool WebcamDisabled = false;
        /// <summary>
        /// Guard flag so InitializeWebcam and DeinitializeWebcam each act only on a real change of
        /// state; pressing Start Test twice starts the preview once.
        /// </summary>
        public bool WebcamePreviewStarted = false;
        /// <summary>
        /// Null means no password is set. It holds only the hash: it is loaded from the registry,
        /// set by ApplyPassword and cleared by DeletePassword.
        /// </summary>
        public string HashedPassword = null;
        /// <summary>
        /// Lower-case GUID string that is generated once and then kept in the registry across runs.
        /// </summary>
        public string ServerID = null;
        /// <summary>
        /// Created at the end of setup and emptied whenever a new password is applied, so every
        /// client has to authenticate again.
        /// </summary>
        public List<IPAddress> AuthenticatedClients;
        /// <summary>
        /// Reads the checkbox directly, so it follows cbCloud_CheckedChanged, including when that
        /// handler unchecks the box again.
        /// </summary>
        public bool InternetAccess
        {
            get
            {
                return this.cbCloud.Checked;
            }
        }

        /// <summary>
        /// Set by CheckConfiguration from the text of the ipconfig output. GetIPAddress uses them
        /// to choose the multiple-address warning and HandleTroubleshoot uses them to choose the
        /// diagnosis.
        /// </summary>
        bool IsVirtualBox = false;
        bool IsVMware = false;
        /// <summary>
        /// Graphics object created from this form once the controls exist, and handed to
        /// ScreenHandler.
        /// </summary>
        Graphics g;
        /// <summary>
        /// Indexes 0 to 2 stand for the three rows of the Custom Remote tab and are filled in
        /// InitializeHotkeysTab; while that tab is disabled they keep null elements.
        /// </summary>
        TextBox[] tbHotkeys = new TextBox[3];
        Button[] btHotkeys = new Button[3];
        Button[] btProgramHotkeys = new Button[3];

        /// <summary>
        /// True while code itself adds, clears or checks items in the remote client list, so
        /// checkedListRemoteClients_ItemCheck skips its registry write and its connection drop.
        /// </summary>
        private bool populatingRemoteClients = false;

        /// <summary>
        /// Main form constructor.
        /// </summary>
        public MainForm()
        {
            try
            {
                // Must run first, because every later step, CloseUI included, uses the controls
                // created here.
                InitializeComponent();

                // First enforce that only one instance of Server is running
                Process[] previousProcesses = Process.GetProcessesByName("teldavik");
                // The process list includes this process too, so a count above one means another
                // copy is already running; that copy's window is brought forward and this one
                // exits before it touches the registry or the network.
                if (previousProcesses.Length > 1)
                {
                    CommandHandler.ShowWindow("PC Remote Server", "");
                    CommandHandler.SetFocus("PC Remote Server", "");

                    CloseUI();
                    return;
                }

                // CreateSubKey opens the key or creates it on first run, so every Initialize
                // method receives a writable key that already exists. The key is disposed when
                // setup ends.
                using (RegistryKey regKey = Registry.CurrentUser.CreateSubKey("SOFTWARE\\PC Remote\\PC Remote"))
                {
                    // The extra-logging flag is set before the log is initialized and the restart
                    // line is written.
                    InitializeExtraLoggingCheck(regKey);

                    // Initialize the log file
                    LogHandler.Initialize();
                    LogHandler.WriteLine("----------------- Logging Restarted -----------------");

                    // Start from the no-warning state. CheckConfiguration has to run before
                    // GetIPAddress, because the VirtualBox and VMware flags it sets choose the
                    // text of the multiple-address warning.
                    lbWarning.Text = "";
                    lbWarning2.Text = "";
                    lbWarning3.Text = "";
                    lbWarningHeader.Visible = false;
                    lbNoWarning.Visible = true;
                    CheckConfiguration();
                    lbNameValue.Text = MachineName();
                    lbVersionValue.Text = Application.ProductVersion;
                    InitializeAutoStartCheck();
                    // The password is loaded before GetIPAddress, because the domain-network
                    // warning text depends on IsPasswordProtected.
                    InitializePasswordCheck(regKey);
                    GetIPAddress();

                    InitializeHotspotTab(regKey);

                    g = CreateGraphics();
                    screenHandler = new ScreenHandler(g);

                    InitializeMicrophoneTab(regKey);
                    InitializeWebcamTab(regKey);

                    InitializeHotkeysTab(regKey);

                    // Runs after the password is loaded, because restoring the internet access
                    // checkbox fires cbCloud_CheckedChanged, and that handler unchecks the box
                    // again when no password is set.
                    InitializeCloudTab(regKey);

                    AuthenticatedClients = new List<IPAddress>();

                    // Reached only if every step above returned without an exception; any
                    // exception skips this line and the network listener is never started.
                    Initialized = true;
                }
            }
            catch (Exception exp)
            {
                // Startup failures are written to the log in full, shown to the user in short, and
                // then end the application through CloseUI.
                LogHandler.WriteLine("An unexpected error occurred: " + exp.ToString());
                MessageBox.Show("An unexpected error occurred: " + exp.Message, "PC Remote Server",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                CloseUI();
            }

            // The network server is started outside the registry block and only after setup
            // succeeded, so a failed setup never opens a listener.
            if (Initialized)
            {
                // Start the network server
                try
                {
                    networkHandler = new NetworkHandler();
                    networkHandler.Start();
                    // The window handle is stored in a static member once the listener has
                    // started.
                    NetworkHandler.WindowHandle = this.Handle;
                }
                catch (Exception exp)
                {
                    // Clears the flag before shutting down, so nothing else treats the form as
                    // ready.
                    this.Initialized = false;
                    LogHandler.WriteLine("An unexpected error occurred: " + exp.ToString());
                    MessageBox.Show("An unexpected error occurred: " + exp.Message, "PC Remote Server",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CloseUI();
                }
            }
        }

        /// <summary>
        /// The shutdown path used by the Exit button, the tray menu's Exit item and failed startup.
        /// It stops the cloud handler, the cloud monitor (if one exists) and the hotspot, then
        /// closes the form and ends the application.
        /// </summary>
        public void CloseUI()
        {
            this.Initialized = false;
            this.Visible = true;
            DeinitializeCloudHandler();
            if (cloudMonitor != null)
            {
                cloudMonitor.Stop();
            }
            HotspotHandler.Deinitialize();
            this.Close();
            // Hides the tray icon before Application.Exit, so the icon does not stay behind in the
            // notification area after the process ends.
            this.notifyIcon1.Visible = false;
            Application.Exit();
        }

        /// <summary>
        /// Runs a program without a window, captures its standard output and returns that output as
        /// one string. It throws if the program runs for longer than 30 seconds. The admin flag
        /// only sets the runas verb on the start info.
        /// </summary>
        public static string LaunchCommand(string filename, string arguments, bool admin=false)
        {
            Process process = new Process();

            process.StartInfo.FileName = filename;
            process.StartInfo.Arguments = arguments;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.RedirectStandardOutput = true;
            if (admin)
            {
                process.StartInfo.Verb = "runas";
            }

            // Output reading starts before the wait, so a child that writes a lot cannot stall on
            // a full pipe while this method waits for it to exit.
            process.Start();
            // Read while waiting, so that the program never blocks on a full output pipe.
            Task<string> output = process.StandardOutput.ReadToEndAsync();
            // The timeout is 30000 ms, which is 30 seconds; on a timeout the caller gets an
            // exception instead of partial output.
            if (!process.WaitForExit(30000))
            {
                throw new Exception("Timeout while executing: " + filename + " " + arguments);
            }
            // Result blocks until the read task has finished, which happens once the process has
            // closed its output.
            return output.Result;
        }

        /// <summary>
        /// Logs the server configuration and detects virtual network adapters.
        /// </summary>
        private void CheckConfiguration()
        {
            // Logs the server and OS versions and the full ipconfig output. Any failure is only
            // logged and both virtual-adapter flags stay false.
            try
            {
                string ipString = "";

                // Log OS version
                LogHandler.WriteLine(String.Format("Server Version: {0}\n", Application.ProductVersion));
                LogHandler.WriteLine(String.Format("OS Version: {0}.{1}\n\n",
                    Environment.OSVersion.Version.Major, Environment.OSVersion.Version.Minor));

                // Log IP Addresses
                ipString = LaunchCommand("ipconfig.exe", "");
                LogHandler.WriteLine("IP Addresses:\n" + ipString + "\n\n");

                // Plain, case-sensitive substring checks on the whole ipconfig text; a match
                // anywhere, such as in an adapter description, sets the flag.
                IsVirtualBox = ipString.Contains("VirtualBox");
                IsVMware = ipString.Contains("VMware");
            }
            catch (Exception exp)
            {
                LogHandler.WriteLine("An unexpected error occurred: " + exp.ToString());
            }
        }

        /// <summary>
        /// Initialize the auto start check box based on the current registry values.
        /// </summary>
        private void InitializeAutoStartCheck()
        {
            try
            {
                // Reads the per-user Run key: the checkbox shows whether that key has a value for
                // this server.
                using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true))
                {
                    // Changing Checked here raises cbAutoStart_CheckStateChanged, which writes the
                    // same state back. For example, with no Run value the box changes from its
                    // checked default to unchecked, and the handler deletes a value that is
                    // already absent.
                    if (regKey.GetValue("PC Remote Server") == null)
                    {
                        this.cbAutoStart.Checked = false;
                    }
                    else
                    {
                        this.cbAutoStart.Checked = true;
                    }
                }
            }
            catch (Exception exp)
            {
                LogHandler.WriteLine("An unexpected error occurred: " + exp.ToString());
            }
        }

        /// <summary>
        /// Updates the auto-start bit in the registry.
        /// </summary>
        private void UpdateAutoStartCheck()
        {
            try
            {
                using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true))
                {
                    if (this.cbAutoStart.Checked)
                    {
                        // The startup command is the full executable path followed by the /silent
                        // argument.
                        regKey.SetValue("PC Remote Server", Application.ExecutablePath.ToString() + " /silent");
                    }
                    else
                    {
                        // Passing false means no exception is thrown when the value is already
                        // absent.
                        regKey.DeleteValue("PC Remote Server", false);
                    }
                }
            }
            catch (Exception exp)
            {
                LogHandler.WriteLine("An unexpected error occurred: " + exp.ToString());
            }
        }

        /// <summary>
        /// Check state changed event for auto start check box. Updates the auto start setting in the registry.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbAutoStart_CheckStateChanged(object sender, EventArgs e)
        {
            UpdateAutoStartCheck();
        }

        /// <summary>
        /// Initialize the extra logging check box based on the registry value.
        /// </summary>
        private void InitializeExtraLoggingCheck(RegistryKey regKey)
        {
            // A missing value counts as "Disable". Only "Enable", in any letter case, turns extra
            // logging on.
            string extraLogging = (string)regKey.GetValue("ExtraLogging", "Disable");
            if (extraLogging.Equals("Enable", StringComparison.OrdinalIgnoreCase))
            {
                LogHandler.isExtraLogging = true;
                this.cbExtraLog.Checked = true;
            }
            else
            {
                LogHandler.isExtraLogging = false;
                // The checkbox starts checked, so unchecking it here raises its CheckStateChanged
                // handler, which writes "Disable" to the registry. On first run this creates the
                // value.
                this.cbExtraLog.Checked = false;
            }
        }

        /// <summary>
        /// Updates the extra log bit in the registry.
        /// </summary>
        private void UpdateExtraLogCheck()
        {
            // The constructor has already created this key, so OpenSubKey finds it here.
            using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\PC Remote\\PC Remote", true))
            {
                if (this.cbExtraLog.Checked)
                {
                    regKey.SetValue("ExtraLogging", "Enable");
                    LogHandler.isExtraLogging = true;
                }
                else
                {
                    regKey.SetValue("ExtraLogging", "Disable");
                    LogHandler.isExtraLogging = false;
                }
            }
        }

        /// <summary>
        /// Check state changed event for extra log check box. Updates the extra log setting in the registry.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbExtraLog_CheckStateChanged(object sender, EventArgs e)
        {
            UpdateExtraLogCheck();
        }

        /// <summary>
        /// Determines the IP address of the PC and updates the UI.
        /// </summary>
        private void GetIPAddress()
        {
            // Refreshes the address label and the three warning lines. It runs at startup, each
            // time the window is opened, and when the hotspot stops. It works in stages, each able
            // to overwrite the one before: network-type warnings, then address-count warnings,
            // then an attempt to turn a public network private, which clears the warnings.
            bool isDomainNetwork = false, isPublicNetwork = false;
            // The network category is checked only on OS major version 6 or later; on older
            // systems both flags stay false and only the address checks apply.
            if (Environment.OSVersion.Version.Major >= 6)
            {
                lbWarning.Text = "";
                lbWarning2.Text = "";
                lbWarning3.Text = "";
                lbWarningHeader.Visible = false;
                lbNoWarning.Visible = true;

                NetworkHandler.GetNetworkType(out isDomainNetwork, out isPublicNetwork, true);
                // On a domain network the first line depends on whether a password is set; the
                // other two lines are the same in both cases.
                if (isDomainNetwork)
                {
                    if (IsPasswordProtected())
                    {
                        lbWarning.Text = "PC is connected to Domain network.";
                        lbWarning2.Text = "Connect to WiFi access point to which phone is connected.";
                        lbWarning3.Text = "If roamed, reconnect phone && PC to select closest access point.";
                    }
                    else
                    {
                        lbWarning.Text = "Password is recommended at Domain network.";
                        lbWarning2.Text = "Connect to WiFi access point to which phone is connected.";
                        lbWarning3.Text = "If roamed, reconnect phone && PC to select closest access point.";
                    }
                }
                else if (isPublicNetwork)
                {
                    lbWarning.Text = "PC is connected to Public network.";
                    lbWarning2.Text = "Strict Firewall rule may disallow connection from remote device.";
                    lbWarning3.Text = "Public network type is used at public places like airport.";
                }

                // The header is shown and the no-warning text hidden only when one of the network
                // warnings above was set.
                if (isDomainNetwork || isPublicNetwork)
                {
                    lbWarningHeader.Visible = true;
                    lbNoWarning.Visible = false;
                }
            }

            bool multipleIPAddresses = false;
            IEnumerable<IPAddress> ipV4Addresses, ipV4Netmasks;
            NetworkHandler.GetIPv4Addresses(out ipV4Addresses, out ipV4Netmasks);

            // One address is shown as it is; more than one shows "Multiple" and replaces the
            // network warning; none shows an error. The multiple-address texts are chosen in
            // order: domain network, then VirtualBox, then VMware, then generic.
            if (ipV4Addresses.Count() == 1)
            {
                this.lbIPValue.Text = ipV4Addresses.ElementAt(0).ToString();
            }
            else if (ipV4Addresses.Count() > 1)
            {
                this.lbIPValue.Text = "Multiple";
                multipleIPAddresses = true;

                if (isDomainNetwork)
                {
                    lbWarning.Text = "Multiple IP addresses may not work at Domain network.";
                    lbWarning2.Text = "Connect only to WiFi access point to which phone is connected.";
                    lbWarning3.Text = "";
                }
                else if (IsVirtualBox)
                {
                    lbWarning.Text = "VirtualBox is incompatible with auto-discovery.";
                    lbWarning2.Text = "Add PC using + button in app and entering PC IP address.";
                    lbWarning3.Text = "Or disable VirtualBox adapter from Network Connections.";
                }
                else if (IsVMware)
                {
                    lbWarning.Text = "VMware is incompatible with auto-discovery.";
                    lbWarning2.Text = "Add PC using + button in app and entering PC IP address.";
                    lbWarning3.Text = "Or disable VMware adapter from Network Connections.";
                }
                else
                {
                    lbWarning.Text = "Multiple IP addresses may not work for auto-discovery.";
                    lbWarning2.Text = "Connect only to WiFi network to which phone is connected.";
                    lbWarning3.Text = "Add PC using + button in app and entering PC IP address.";
                }

                lbWarningHeader.Visible = true;
                lbNoWarning.Visible = false;
            }
            else
            {
                lbWarning.Text = "Unable to retrive IP address";
                lbWarning2.Text = "";
                lbWarning3.Text = "";
                lbWarningHeader.Visible = true;
                lbNoWarning.Visible = false;
            }

            // A running hotspot overrides whatever address was chosen above.
            if (HotspotHandler.IsRunning)
            {
                lbIPValue.Text = "192.168.173.1";
            }

            // Runs for a public network unless several addresses were found, so it also runs when
            // no address was found. Every connected network in the Public category is switched to
            // Private, and all warnings are cleared if no exception occurs.
            if (isPublicNetwork && !multipleIPAddresses)
            {
                try
                {
                    // Trying to set to private network
                    NetworkCollection networks = NetworkListManager.GetNetworks(NetworkConnectivityLevels.Connected);
                    foreach (Network network in networks)
                    {
                        if (network.Category == NetworkCategory.Public)
                        {
                            network.Category = NetworkCategory.Private;
                            LogHandler.WriteLine("Changed network type to private");
                        }
                    }

                    lbWarning.Text = "";
                    lbWarning2.Text = "";
                    lbWarning3.Text = "";
                    lbWarningHeader.Visible = false;
                    lbNoWarning.Visible = true;
                }
                catch { }
            }
        }

        /// <summary>
        /// Shows the hotspot IP address in the UI.
        /// </summary>
        private void SetHotspotIPAddress()
        {
            // Unlike the text GetIPAddress shows while the hotspot runs, this text carries a
            // suffix naming the hotspot.
            lbIPValue.Text = "192.168.173.1 (Hotspot IP)";
        }

        /// <summary>
        /// Bring up the settings UI.
        /// </summary>
        public void OpenUI()
        {
            // Warnings are recalculated before the window is shown, because the network may have
            // changed while it was hidden.
            GetIPAddress();

            this.Visible = true;
            // Restores the window from the minimized state that MainForm_Resize turned into
            // hiding.
            WindowState = FormWindowState.Normal;
            Activate();
        }

        /// <summary>
        /// Minimize or hide the UI and instead show the notify icon.
        /// </summary>
        private void HideUI()
        {
            // hide
            this.Visible = false;
            // The tray icon stays visible, so the user can bring the window back with a left
            // click.
            this.notifyIcon1.Visible = true;
        }
        
        /// <summary>
        /// Event handler for when the notify icon is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
        {
            // Only a left click opens the window; a right click shows the tray icon's context menu
            // instead.
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // left click brings up settings UI
                OpenUI();
            }
        }
        
        /// <summary>
        /// Event handler for the settings item from the notify icon context menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenUI();
        }
        
        /// <summary>
        /// Event handler for the exit item from the notify icon context menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CloseUI();
        }

        private void btMinimize_Click(object sender, EventArgs e)
        {
            HideUI();
        }

        private void MainForm_Resize(object sender, EventArgs e)
        {
            // Minimizing is turned into hiding to the tray, so a minimized window never sits on
            // the taskbar.
            if (WindowState == FormWindowState.Minimized)
                HideUI();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close from the title bar is cancelled and the window hidden, so the server keeps
            // running. Any other close reason, such as an application exit, stops the network
            // server and the webcam.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // If the user clicks close on the UI, hide it
                HideUI();
                e.Cancel = true;
            }
            else
            {
                // Both are checked for null, because startup can fail before they are created or
                // the webcam feature can be disabled.
                if (networkHandler != null)
                {
                    networkHandler.Stop();
                }

                if (webcamHandler != null)
                {
                    webcamHandler.Deinitialize();
                }
            }
        }

        public void ShowBalloon(string message)
        {
            this.notifyIcon1.BalloonTipText = message;
            this.notifyIcon1.BalloonTipIcon = ToolTipIcon.None;
            this.notifyIcon1.BalloonTipTitle = "PC Remote Server";
            // The argument is the balloon timeout in milliseconds.
            this.notifyIcon1.ShowBalloonTip(100);
        }

        private void btUpdate_Click(object sender, EventArgs e)
        {
            LaunchUpdate();
        }

        private void btExit_Click(object sender, EventArgs e)
        {
            CloseUI();
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the default mail client through a mailto URI. The subject gets today's date in
            // MM/dd/yy form and the body names the folder that holds the log.
            Process.Start(String.Format("mailto:help@desk-app.example?subject=PC Remote Help {0}&body="
                + "Please describe the problem and attach log file before sending this email. The log file is present in the hidden folder: {1}",
                DateTime.Today.ToString("MM/dd/yy"), LogHandler.logFolderName));
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://www.desk-app.example/FAQ.aspx");
        }

        /// <summary>
        /// All three warning links lead to the same FAQ page, whatever warning text they show.
        /// </summary>
        private void WarningClicked()
        {
            Process.Start("http://www.desk-app.example/FAQ.aspx");
        }

        private void lbWarning_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            WarningClicked();
        }

        private void lbWarning2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            WarningClicked();
        }

        private void lbWarning3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            WarningClicked();
        }

        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LaunchUpdate();
        }

        /// <summary>
        /// Starts the Windows installer on the online package and exits right away, without waiting
        /// for the installer to finish.
        /// </summary>
        public static void LaunchUpdate()
        {
            Process process = new Process();

            process.StartInfo.FileName = "msiexec.exe";
            process.StartInfo.Arguments = "/i https://www.desk-app.example/TeldaVikSetup.msi";
            process.Start();

            Application.Exit();
        }

        private void btLog_Click(object sender, EventArgs e)
        {
            // Answering Yes runs the troubleshooter instead of opening the log; only No opens the
            // log file in Notepad.
            if (MessageBox.Show("Do you want to run troubleshoot before viewing log file?", "PC Remote Server",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                HandleTroubleshoot();
            }
            else
            {
                Process.Start("notepad.exe", LogHandler.logFilename);
            }
        }

        public string MachineName()
        {
            // The machine name is shown in upper case.
            return (Environment.MachineName.ToUpper());
        }

        private void btTroubleshoot_Click(object sender, EventArgs e)
        {
            HandleTroubleshoot();
        }

        /// <summary>
        /// Shows exactly one diagnosis dialog, chosen in this order: VMware, VirtualBox, more than
        /// one IPv4 address, no address, domain network, public network while no hotspot runs, and
        /// otherwise a phone IP check.
        /// </summary>
        private void HandleTroubleshoot()
        {
            bool isDomainNetwork = false, isPublicNetwork = false;

            LogHandler.WriteLine("Started troubleshooting");

            IEnumerable<IPAddress> ipV4Addresses, ipV4Netmasks;
            NetworkHandler.GetIPv4Addresses(out ipV4Addresses, out ipV4Netmasks);

            // As in GetIPAddress, the network category is read only on OS major version 6 or
            // later.
            if (Environment.OSVersion.Version.Major >= 6)
            {
                NetworkHandler.GetNetworkType(out isDomainNetwork, out isPublicNetwork, true);
            }

            if (IsVMware)
            {
                TroubleshootForm vmWareForm = new TroubleshootForm(TroubleshootForm.TroubleshootCode.VMWare);
                vmWareForm.ShowDialog();
            }
            else if (IsVirtualBox)
            {
                TroubleshootForm vBoxForm = new TroubleshootForm(TroubleshootForm.TroubleshootCode.VirtualBox);
                vBoxForm.ShowDialog();
            }
            else if (ipV4Addresses.Count() > 1)
            {
                TroubleshootForm multiNetForm = new TroubleshootForm(TroubleshootForm.TroubleshootCode.MultipleNetworks);
                multiNetForm.ShowDialog();
            }
            else if (ipV4Addresses.Count() == 0)
            {
                TroubleshootForm noNetForm = new TroubleshootForm(TroubleshootForm.TroubleshootCode.NoNetwork);
                noNetForm.ShowDialog();
            }
            else if (isDomainNetwork)
            {
                TroubleshootForm domainForm = new TroubleshootForm(TroubleshootForm.TroubleshootCode.DomainNetwork);
                domainForm.ShowDialog();
            }
            else if (isPublicNetwork && !HotspotHandler.IsRunning)
            {
                TroubleshootForm publicForm = new TroubleshootForm(TroubleshootForm.TroubleshootCode.PublicNetwork);
                publicForm.ShowDialog();
            }
            else
            {
                // Reached only with exactly one address, because counts above one and zero were
                // handled earlier, so element 0 exists. The network address is derived from that
                // address and its netmask and passed on with both.
                IPAddress networkAddress = NetworkHandler.GetNetworkAddress(ipV4Addresses.ElementAt(0), ipV4Netmasks.ElementAt(0));
                TroubleshootForm checkPhoneIPForm = new TroubleshootForm(TroubleshootForm.TroubleshootCode.CheckPhoneIP,
                    ipV4Addresses.ElementAt(0), networkAddress, ipV4Netmasks.ElementAt(0));
                // ShowDialog blocks until the user closes the dialog.
                checkPhoneIPForm.ShowDialog();
            }
        }

        private void Files_Click(object sender, EventArgs e)
        {
            // The shell opens the data directory in the default file browser.
            Process.Start(NetworkHandler.GetDataDirectory());
        }

        ///////////////////////////////////////////////////////////////////////////
        // Password
        ///////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Checks if the hashed password is correct.
        /// </summary>
        /// <param name="hashedPassword"></param>
        /// <returns></returns>
        public bool IsHashedPasswordCorrect(string hashedPassword)
        {
            // Accepts either the stored hash itself, or a value that hashes to the stored hash, so
            // a caller can pass a hash or a plain password. A password must already be set,
            // because HashedPassword is dereferenced.
            return this.HashedPassword.Equals(hashedPassword)
                || this.HashedPassword.Equals(NetworkHandlerCommon.GenerateHashedPassword(hashedPassword));
        }

        /// <summary>
        /// Hashes the plaintext password and stores the hash in the registry.
        /// </summary>
        /// <param name="password"></param>
        private void ApplyPassword(string password)
        {
            // Only the hash is kept, both in memory and in the registry.
            this.HashedPassword = NetworkHandlerCommon.GenerateHashedPassword(password);

            RegistryKey regKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\PC Remote\\PC Remote", true);
            regKey.SetValue("HashedPassword", HashedPassword, RegistryValueKind.String);
            regKey.Close();

            // Addresses that authenticated with the old password must log in again.
            AuthenticatedClients.Clear();

            // Restarts the cloud handler only if one is running; with internet access off nothing
            // starts.
            ReInitializeCloudHandler();
        }

        /// <summary>
        /// Event handler when a key is pressed in the password text field.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbPassword_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Enter in the field does the same as the Apply button.
            if (e.KeyCode == Keys.Return)
            {
                SetPassword();
            }
        }

        /// <summary>
        /// Event handler when clicked the apply button to set the password.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btPassword_Click(object sender, EventArgs e)
        {
            SetPassword();
        }

        /// <summary>
        /// Checks the password field for illegal characters and applies the password to the registry.
        /// </summary>
        private void SetPassword()
        {
            // The checks run in order and the first one that matches shows its own message. An
            // empty password and any of the characters |, `, space, ' and " are rejected without
            // saving anything.
            if (tbPassword.Text.Equals(""))
            {
                MessageBox.Show("Password cannot be empty.", "PC Remote Server",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (tbPassword.Text.Contains('|'))
            {
                MessageBox.Show("Disallowed character '|' in password. Use a different password.", "PC Remote Server",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (tbPassword.Text.Contains('`'))
            {
                MessageBox.Show("Disallowed character '`' in password. Use a different password.", "PC Remote Server",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (tbPassword.Text.Contains(' '))
            {
                MessageBox.Show("Disallowed character ' ' in password. Use a different password.", "PC Remote Server",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (tbPassword.Text.Contains('\''))
            {
                MessageBox.Show("Disallowed character ''' in password. Use a different password.", "PC Remote Server",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (tbPassword.Text.Contains('"'))
            {
                MessageBox.Show("Disallowed character '\"' in password. Use a different password.", "PC Remote Server",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            this.ApplyPassword(tbPassword.Text);
            MessageBox.Show("Password successfully applied.", "PC Remote Server",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Initialize the password check box and text box.
        /// </summary>
        /// <param name="regKey"></param>
        private void InitializePasswordCheck(RegistryKey regKey)
        {
            // A password counts as set only if the HashedPassword value exists.
            string hashedPassword = (string)regKey.GetValue("HashedPassword");
            if (hashedPassword != null)
            {
                // Checking the box raises cbPassword_CheckStateChanged, which empties the text
                // box, so the placeholder asterisks must be set after it. Only the placeholder is
                // shown; the real password is never kept.
                this.cbPassword.Checked = true;
                this.btPassword.Enabled = true;
                this.tbPassword.Enabled = true;
                this.tbPassword.Text = "************";
                this.HashedPassword = hashedPassword;
            }
            else
            {
                this.cbPassword.Checked = false;
                this.btPassword.Enabled = false;
                this.tbPassword.Enabled = false;
                this.tbPassword.Text = "";
                this.HashedPassword = null;
            }
        }

        /// <summary>
        /// Deletes the password in the registry.
        /// </summary>
        private void DeletePassword()
        {
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\PC Remote\\PC Remote", true);
            regKey.DeleteValue("HashedPassword", false);
            regKey.Close();
            this.HashedPassword = null;
        }

        /// <summary>
        /// Event handler for when the password check box has changed.
        /// Sets the state of the password field and deletes the password if needed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbPassword_CheckStateChanged(object sender, EventArgs e)
        {
            // Checking the box only enables editing; nothing is saved until SetPassword runs.
            if (cbPassword.Checked)
            {
                this.btPassword.Enabled = true;
                this.tbPassword.Enabled = true;
                this.tbPassword.Text = "";
            }
            else
            {
                // A password cannot be removed while internet access is on. Re-checking the box
                // raises this handler again, which takes the checked branch and empties the text
                // box.
                if (cbCloud.Checked)
                {
                    MessageBox.Show("Password cannot be removed as Internet Access is enabled. Disable Internet Access before removing password.",
                    "PC Remote Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    cbPassword.Checked = true;
                }
                else
                {
                    this.btPassword.Enabled = false;
                    this.tbPassword.Enabled = false;
                    this.tbPassword.Text = "";
                    // Removing the password deletes the stored hash, so IsPasswordProtected
                    // returns false afterwards.
                    DeletePassword();
                }
            }
        }

        /// <summary>
        /// Returns if the app is password protected.
        /// </summary>
        /// <returns></returns>
        public bool IsPasswordProtected()
        {
            return this.HashedPassword != null;
        }

        private void cbCloud_CheckedChanged(object sender, EventArgs e)
        {
            // Internet access needs a password. Unchecking the box here raises this handler again,
            // which takes the disabled branch: it sets the status, stops the cloud handler and
            // saves "Disable".
            if (cbCloud.Checked)
            {
                if (!IsPasswordProtected())
                {
                    MessageBox.Show("Add password before enabling cloud connectivity.",
                        "PC Remote Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    cbCloud.Checked = false;
                    return;
                }

                lbCloudStatus.Text = "Enabled";
                checkedListRemoteClients.Enabled = true;
                // The client list is rebuilt from the registry before the cloud handler starts.
                // InitializeCloudHandler replaces any running handler, so there is at most one.
                PopulateRemoteClients();

                InitializeCloudHandler();
                UpdateInternetAccessKey();
            }
            else
            {
                lbCloudStatus.Text = "Disabled";
                checkedListRemoteClients.Enabled = false;

                DeinitializeCloudHandler();
                UpdateInternetAccessKey();
            }
        }

        /// <summary>
        /// Writes the overall on or off state as a value on the main key. That value is separate
        /// from the subkey of the same name, which holds one subkey per client.
        /// </summary>
        private void UpdateInternetAccessKey()
        {
            using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\PC Remote\\PC Remote", true))
            {
                if (cbCloud.Checked)
                {
                    regKey.SetValue("InternetAccessibility", "Enable");
                }
                else
                {
                    regKey.SetValue("InternetAccessibility", "Disable");
                }
            }
        }

        private void InitializeCloudTab(RegistryKey regKey)
        {
            // A missing or empty ServerID is replaced with a new lower-case GUID and saved, so
            // every later run reuses it.
            ServerID = (string)regKey.GetValue("ServerID");
            if (String.IsNullOrEmpty(ServerID))
            {
                ServerID = Guid.NewGuid().ToString().ToLower();
                regKey.SetValue("ServerID", ServerID);
            }

            // The monitor tab is kept, and the monitor started, only when CloudMonitor is "Enable"
            // in any letter case.
            string monitor = (string)regKey.GetValue("CloudMonitor", "Disable");
            if (!monitor.Equals("Enable", StringComparison.OrdinalIgnoreCase))
            {
                tabControl1.TabPages.RemoveByKey("tabCloudMonitor");
            }
            else
            {
                cloudMonitor = new CloudMonitor();
                cloudMonitor.Start();
            }

            // The first run creates the per-client subkey with LastConnectedServer set to "None"
            // and leaves internet access off.
            if (!regKey.GetSubKeyNames().Contains("InternetAccessibility", StringComparer.OrdinalIgnoreCase))
            {
                using (RegistryKey rkInternetAccessibility = regKey.CreateSubKey("InternetAccessibility"))
                {
                    rkInternetAccessibility.SetValue("LastConnectedServer", "None", RegistryValueKind.String);
                }
            }
            else
            {
                using (RegistryKey rkInternetAccessibility = regKey.OpenSubKey("InternetAccessibility"))
                {
                    string lastServer = (string)rkInternetAccessibility.GetValue("LastConnectedServer", "None");
                    // While LastConnectedServer is "None", the saved on or off state is not
                    // restored and the explanation panel stays visible.
                    if (lastServer.Equals("None", StringComparison.OrdinalIgnoreCase))
                    {
                        return;
                    }

                    this.panelCloud.Visible = false;
                }

                // Restoring "Enable" goes through cbCloud_CheckedChanged: it starts the cloud
                // handler if a password exists, and otherwise unchecks the box again and saves
                // "Disable".
                string enable = (string)regKey.GetValue("InternetAccessibility", "Disable");
                if (enable.Equals("Enable", StringComparison.OrdinalIgnoreCase))
                {
                    EnableInternetAccessibility();
                }
                else
                {
                    DisableInternetAccessibility();
                }
            }
        }

        /// <summary>
        /// Setting Checked raises cbCloud_CheckedChanged only when the state actually changes, so
        /// calling this while access is already on does nothing.
        /// </summary>
        public void EnableInternetAccessibility()
        {
            this.cbCloud.Checked = true;
        }

        public void DisableInternetAccessibility()
        {
            this.cbCloud.Checked = false;
        }

        /// <summary>
        /// Records a client's permission. It adds the client to the registry and the list if the
        /// client is new, and sets its check mark with the list handler muted. A true value also
        /// hides the explanation panel and turns on overall internet access; false changes only
        /// that client. Exceptions are logged and not passed on.
        /// </summary>
        public void UpdateInternetAccessibility(Guid clientID, string clientName, bool enable)
        {
            try
            {
                populatingRemoteClients = true;
                CreateAndUpdateInternetAccessibility(clientID, clientName, enable);
                populatingRemoteClients = false;

                if (enable)
                {
                    this.panelCloud.Visible = false;

                    this.EnableInternetAccessibility();
                }
            }
            catch (Exception e)
            {
                LogHandler.WriteLine("An unexpected error occurred: " + e.ToString());
            }
        }

        /// <summary>
        /// Rebuilds the checked list from the per-client subkeys. Each subkey name is parsed as the
        /// client GUID, the name defaults to "Unknown", and the item is checked when its value is
        /// "Enable".
        /// </summary>
        private void PopulateRemoteClients()
        {

            populatingRemoteClients = true;
            RegistryKey regKeyRoot = null;

            try
            {
                // Items are removed one at a time from the front until the list is empty.
                while (checkedListRemoteClients.Items.Count > 0)
                {
                    checkedListRemoteClients.Items.RemoveAt(0);
                }

                regKeyRoot = Registry.CurrentUser.OpenSubKey("SOFTWARE\\PC Remote\\PC Remote\\InternetAccessibility", true);

                foreach (string subKeyName in regKeyRoot.GetSubKeyNames())
                {
                    try
                    {
                        using (RegistryKey subKey = regKeyRoot.OpenSubKey(subKeyName))
                        {
                            string clientName = (string)subKey.GetValue("ClientName", "Unknown");
                            RemoteClient remoteClient = new RemoteClient { ClientName = clientName, ClientID = Guid.Parse(subKeyName) };
                            string enable = (string)subKey.GetValue("InternetAccessibility", "Disable");
                            if (enable.Equals("Enable", StringComparison.OrdinalIgnoreCase))
                            {
                                checkedListRemoteClients.Items.Add(remoteClient, true);
                            }
                            else
                            {
                                checkedListRemoteClients.Items.Add(remoteClient, false);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }

            if (regKeyRoot != null)
            {
                regKeyRoot.Close();
            }
            populatingRemoteClients = false;
        }

        public void UpdateCloudStatus(string status)
        {
            this.lbCloudStatus.Text = status;
        }

        private void InitializeCloudHandler()
        {
            // Always stops the current handler before creating a new one, so two handlers never
            // run at the same time.
            DeinitializeCloudHandler();

            cloudHandler = new CloudHandler();
            cloudHandler.Start();
        }

        private void DeinitializeCloudHandler()
        {
            if (cloudHandler != null)
            {
                cloudHandler.Stop();
                cloudHandler = null;
            }
        }

        /// <summary>
        /// Restarts the cloud handler only when one exists, so applying a password while internet
        /// access is off starts nothing.
        /// </summary>
        private void ReInitializeCloudHandler()
        {
            if (cloudHandler != null)
            {
                InitializeCloudHandler();
            }
        }

        private void UpdateInternetAccessibility(Guid clientID, bool enable)
        {
            // Changes only the registry value of a client whose subkey already exists; the checked
            // list is not touched.
            using (RegistryKey regKeyClient = Registry.CurrentUser.OpenSubKey("SOFTWARE\\PC Remote\\PC Remote\\InternetAccessibility\\" + clientID, true))
            {
                regKeyClient.SetValue("InternetAccessibility", enable ? "Enable" : "Disable");
            }
        }

        /// <summary>
        /// For a new client it creates the subkey, stores the name and adds a list item in the
        /// given state. For a known client it opens the existing subkey and leaves the stored name
        /// unchanged. In both cases it writes the permission value and then sets the check mark of
        /// every list item with that ID.
        /// </summary>
        private void CreateAndUpdateInternetAccessibility(Guid clientID, string clientName, bool enable)
        {
            using (RegistryKey regKeyRoot = Registry.CurrentUser.OpenSubKey("SOFTWARE\\PC Remote\\PC Remote\\InternetAccessibility\\", true))
            {
                RegistryKey regKeyClients;
                // The lookup compares the GUID's default string form against the subkey names.
                if (!regKeyRoot.GetSubKeyNames().Contains(clientID.ToString()))
                {
                    regKeyClients = regKeyRoot.CreateSubKey(clientID.ToString());
                    regKeyClients.SetValue("ClientName", clientName);

                    RemoteClient remoteClient = new RemoteClient { ClientName = clientName, ClientID = clientID };
                    checkedListRemoteClients.Items.Add(remoteClient, enable);
                }
                else
                {
                    regKeyClients = regKeyRoot.OpenSubKey(clientID.ToString(), true);
                }

                regKeyClients.SetValue("InternetAccessibility", enable ? "Enable" : "Disable");
                
                regKeyClients.Close();
            }

            // Update the UI
            for (int i=0; i<checkedListRemoteClients.Items.Count; i++)
            {
                RemoteClient remoteClient = (RemoteClient)checkedListRemoteClients.Items[i];
                if (remoteClient.ClientID.Equals(clientID))
                {
                    checkedListRemoteClients.SetItemChecked(i, enable);
                }
            }
        }

        /// <summary>
        /// One list item; ToString supplies the client name that the checked list shows.
        /// </summary>
        private class RemoteClient
        {
            public string ClientName
            {
                get;
                set;
            }
            public Guid ClientID
            {
                get;
                set;
            }
            public override string ToString()
            {
                return ClientName;
            }
        }

        private void checkedListRemoteClients_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the check state changes, so e.NewValue, not the item's
            // current state, is the state being saved.
            if (!populatingRemoteClients)
            {
                RemoteClient remoteClient = (RemoteClient)checkedListRemoteClients.Items[e.Index];
                UpdateInternetAccessibility(remoteClient.ClientID, e.NewValue == CheckState.Checked);
                checkedListRemoteClients.ClearSelected();
                if (e.NewValue == CheckState.Unchecked)
                {
                    // Unchecking the client that the cloud handler reports as connected also
                    // closes its non-primary connections, so access ends at once instead of at the
                    // next connection.
                    if (remoteClient.ClientID.Equals(cloudHandler.ConnectedClientID))
                    {
                        // Initiate a drop
                        cloudHandler.CloseNonPrimaryConnections();
                    }
                }
            }
        }

        public bool IsServerAccessibleViaInternet()
        {
            return this.cbCloud.Checked;
        }

        /// <summary>
        /// True only for a client that is in the list and checked; an unknown ID returns false.
        /// </summary>
        public bool IsClientEnabledForInternetAccess(Guid clientID)
        {
            foreach (RemoteClient remoteClient in checkedListRemoteClients.CheckedItems)
            {
                if (remoteClient.ClientID.Equals(clientID))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True only for a client that is in the list and unchecked, so an unknown ID is neither
        /// enabled nor disabled by these two methods.
        /// </summary>
        public bool IsClientDisabledForInternetAccess(Guid clientID)
        {
            for (int i = 0; i < checkedListRemoteClients.Items.Count; i++)
            {
                RemoteClient remoteClient = (RemoteClient)checkedListRemoteClients.Items[i];
                if (remoteClient.ClientID.Equals(clientID))
                {
                    return !checkedListRemoteClients.GetItemChecked(i);
                }
            }
            return false;
        }

        /// <summary>
        /// All four values arrive as ready-made text and are copied into the monitor tab's labels
        /// unchanged.
        /// </summary>
        public void UpdateCloudMonitorStatus(string lastSuccessfulCheck, string numSuccesses, string numFailures,
            string numConsegutiveFailures)
        {
            this.lbCloudMonitorLastSuccessfulCheck.Text = lastSuccessfulCheck;
            this.lbCloudMonitorNumSuccesses.Text = numSuccesses;
            this.lbCloudMonitorNumFailures.Text = numFailures;
            this.lbCloudMonitorNumConsegutiveFailures.Text = numConsegutiveFailures;
        }

        private void InitializeMicrophoneTab(RegistryKey regKey)
        {
            // A missing value counts as enabled; only "Disable" removes the tab and skips device
            // enumeration.
            string value = (string)regKey.GetValue("Microphone", "Enable");
            if (value.Equals("Disable", StringComparison.OrdinalIgnoreCase))
            {
                LogHandler.WriteLine("Registry has disabled microphone feature");
                tabControl1.TabPages.RemoveByKey("tabMicrophone");
                MicrophoneDisabled = true;
                return;
            }

            try
            {
                foreach (string device in MicrophoneHandler.EnumerateDevices())
                {
                    this.cbMicrophone.Items.Add(device);
                }

                if (cbMicrophone.Items.Count > 0)
                {
                    // Selecting the first device raises cbMicrophone_SelectedIndexChanged, which
                    // asks only if the current device number is not 0.
                    cbMicrophone.SelectedIndex = 0;
                }
                else
                {
                    lbMicrophoneStatus.Text = "Could not detect microphone.";
                }
            }
            catch (Exception exp)
            {
                LogHandler.WriteLine("WARNING: Failure while detecting microphone: " + exp.ToString());
                lbMicrophoneStatus.Text = "Could not detect microphone";
            }
        }

        private void cbMicrophone_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only a different index triggers the question, and the device number changes only
            // when the user answers Yes.
            if (MicrophoneHandler.DeviceNumber != cbMicrophone.SelectedIndex
                && DialogResult.Yes == MessageBox.Show("Do you want to change microphone? The connection will get reset.",
                    "Change Microphone", MessageBoxButtons.YesNo))
            {
                MicrophoneHandler.DeviceNumber = cbMicrophone.SelectedIndex;
            }
        }

        public void UpdateMicrophoneLevel(int percent)
        {
            try
            {
                // The check covers calls that arrive after the form's controls have been disposed.
                // A percent outside the bar's range of 0 to 100 makes the setter throw, and that
                // exception is logged.
                if (!this.progressBarMicrophone.IsDisposed)
                {
                    this.progressBarMicrophone.Value = percent;
                }
            }
            catch (Exception e)
            {
                LogHandler.WriteLine(e);
            }
        }

        public void UpdateMicrophoneStatus(string status)
        {
            lbMicrophoneStatus.Text = status;
        }

        private void cbWebcam_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The handler exists whenever this runs, because items are added only after
            // InitializeWebcamTab creates it. On Yes, capture restarts on the new device.
            if (webcamHandler.DeviceNumber != cbWebcam.SelectedIndex
                && DialogResult.Yes == MessageBox.Show("Do you want to change webcam? The connection will get reset.",
                    "Change Webcam", MessageBoxButtons.YesNo))
            {
                webcamHandler.DeviceNumber = cbWebcam.SelectedIndex;
                webcamHandler.Deinitialize();
                webcamHandler.InitializeIfNeeded();
            }
        }

        public void UpdateWebcamStatus(string status, Bitmap bitmap)
        {
            try
            {
                lbWebcamStatus.Text = status;

                // A null bitmap leaves the previous frame on screen and updates only the status
                // text.
                if (bitmap != null)
                {
                    this.pictureBoxWebcam.Image = bitmap;
                }
            }
            catch (Exception e)
            {
                LogHandler.WriteLine("Failed while updating Webcam preview: " + e);
            }
        }

        private void InitializeWebcamTab(RegistryKey regKey)
        {
            string value = (string)regKey.GetValue("Webcam", "Enable");
            if (value.Equals("Disable", StringComparison.OrdinalIgnoreCase))
            {
                LogHandler.WriteLine("Registry has disabled webcam feature");
                tabControl1.TabPages.RemoveByKey("tabWebcam");
                WebcamDisabled = true;
                return;
            }

            // The handler is created before enumeration, so it exists even when no webcam is found
            // or enumeration fails.
            webcamHandler = new WebcamHandler();
            try
            {
                foreach (string device in webcamHandler.EnumerateDevices())
                {
                    this.cbWebcam.Items.Add(device);
                }

                if (cbWebcam.Items.Count > 0)
                {
                    cbWebcam.SelectedIndex = 0;
                }
                else
                {
                    lbWebcamStatus.Text = "Could not detect webcam.";
                }
            }
            catch (Exception exp)
            {
                LogHandler.WriteLine("WARNING: Failure while detecting webcam: " + exp.ToString());
                lbWebcamStatus.Text = "Could not detect webcam";
            }
        }

        /// <summary>
        /// Starts the preview at most once until DeinitializeWebcam resets the flag; exceptions are
        /// logged and not passed on.
        /// </summary>
        public void InitializeWebcam()
        {
            try
            {
                if (!WebcamePreviewStarted)
                {
                    LogHandler.WriteLine("Initializing webcam preview");
                    WebcamePreviewStarted = true;
                    webcamHandler.InitializeIfNeeded();
                }
            }
            catch (Exception e)
            {
                LogHandler.WriteLine("An unexpected error occurred: " + e.ToString());
            }
        }

        public void DeinitializeWebcam()
        {
            try
            {
                if (WebcamePreviewStarted)
                {
                    WebcamePreviewStarted = false;
                    webcamHandler.Deinitialize();
                }
            }
            catch (Exception e)
            {
                LogHandler.WriteLine("An unexpected error occurred: " + e.ToString());
            }
        }

        private void btTestWebcam_Click(object sender, EventArgs e)
        {
            InitializeWebcam();
        }

        private void btTestWebcamStop_Click(object sender, EventArgs e)
        {
            DeinitializeWebcam();
        }

        ///////////////////////////////////////////////////////////////////////////
        // Hotspot
        ///////////////////////////////////////////////////////////////////////////

        private void InitializeHotspotTab(RegistryKey regKey)
        {
            // A missing value counts as enabled; only "Disable" removes the hotspot tab.
            string value = (string)regKey.GetValue("Hotspot", "Enable");
            if (value.Equals("Disable", StringComparison.OrdinalIgnoreCase))
            {
                LogHandler.WriteLine("Registry has disabled hotspot feature");
                tabControl1.TabPages.RemoveByKey("tabHotspot");
                return;
            }

            if (Environment.OSVersion.Version.Major < 6)
            {
                lbHotspotStatus.Text = "Not supported on XP";
                btHotspot.Enabled = false;
                return;
            }
            else if (Environment.OSVersion.Version.Major * 10 + Environment.OSVersion.Version.Minor < 61)
            {
                lbHotspotStatus.Text = "Not supported on Vista";
                btHotspot.Enabled = false;
                return;
            }

            // With no saved key, a default ten-character key is stored and shown, which passes the
            // length check in btHotspot_Click.
            string hotspotKey = (string)regKey.GetValue("HotspotKey");
            if (hotspotKey == null)
            {
                regKey.SetValue("HotspotKey", "1234567890", RegistryValueKind.String);
                this.tbHotspotKey.Text = "1234567890";
            }
            else
            {
                this.tbHotspotKey.Text = hotspotKey;
            }

            UInt32 result = HotspotHandler.Initialize();
            // Any nonzero result is a failure: the start button is disabled and no status is read.
            if (result != 0)
            {
                LogHandler.WriteLine("Unable to connect to WiFi service");
                lbHotspotStatus.Text = "Unable to connect to WiFi service";
                btHotspot.Enabled = false;
                return;
            }

            bool isSupported = false;
            bool isRunning = false;
            HotspotHandler.GetStatus(out isSupported, out isRunning);

            if (!isSupported)
            {
                lbHotspotStatus.Text = "Not supported by WiFi card";
                btHotspot.Enabled = false;
                return;
            }

            // The warning below the status stays visible only while the hotspot is running.
            if (isRunning)
            {
                lbHotspotStatus.Text = "Running";
                btHotspot.Text = "Stop Hotspot";
            }
            else
            {
                lbHotspotStatus.Text = "Stopped";
                btHotspot.Text = "Start Hotspot";
                lbHotspotWarning.Visible = false;
            }
        }

        public void OnHostedNetworkClientConnected()
        {
            lbHotspotStatus.Text = "A client connected to Hotspot";
        }

        public void OnHostedNetworkClientDisconnected()
        {
            lbHotspotStatus.Text = "A client disconnected from Hotspot";
        }

        public void OnHostedNetworkStarted()
        {
            lbHotspotStatus.Text = "Running";
            btHotspot.Text = "Stop Hotspot";
            // The address label switches to the hotspot address when the hosted network starts.
            SetHotspotIPAddress();
            lbHotspotWarning.Visible = true;
        }

        public void OnHostedNetworkStopped()
        {
            lbHotspotStatus.Text = "Stopped";
            btHotspot.Text = "Start Hotspot";
            // GetIPAddress recalculates the real address and warnings once the hotspot address no
            // longer applies.
            GetIPAddress();
            lbHotspotWarning.Visible = false;
        }

        private void btHotspot_Click(object sender, EventArgs e)
        {
            // Starting requires a key of exactly ten characters, and the status text comes from
            // the start call's return value. Stopping shows an interim text until
            // OnHostedNetworkStopped sets "Stopped".
            if (!HotspotHandler.IsRunning)
            {
                if (this.tbHotspotKey.Text.Length != 10)
                {
                    MessageBox.Show("Key must be of 10 characters long.", "PC Remote Server",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                lbHotspotStatus.Text = HotspotHandler.Start(this.tbHotspotKey.Text);
            }
            else
            {
                if (lbHotspotStatus.Text != "Stopped")
                {
                    lbHotspotStatus.Text = "Stopping..";
                }
                HotspotHandler.Stop();
            }
        }

        ///////////////////////////////////////////////////////////////////////////
        // Custom Remote 
        ///////////////////////////////////////////////////////////////////////////

        private void InitializeHotkeysTab(RegistryKey regKey)
        {
            // A missing value counts as enabled; only "Disable" removes the tab, which leaves the
            // row arrays with null elements.
            string customRemote = (string)regKey.GetValue("CustomRemote", "Enable");
            if (customRemote.Equals("Disable", StringComparison.OrdinalIgnoreCase))
            {
                LogHandler.WriteLine("Registry has disabled Custom Remote feature");
                tabControl1.TabPages.RemoveByKey("tabCustomRemote");
                return;
            }

            HotkeyHandler.Initialize(regKey);

            // Each row's name box and two buttons share one index, which is the slot number passed
            // to HotkeyHandler.
            tbHotkeys[0] = tbHotkey0;
            btHotkeys[0] = btHotkey0;
            btProgramHotkeys[0] = btProgramHotkey0;

            tbHotkeys[1] = tbHotkey1;
            btHotkeys[1] = btHotkey1;
            btProgramHotkeys[1] = btProgramHotkey1;

            tbHotkeys[2] = tbHotkey2;
            btHotkeys[2] = btHotkey2;
            btProgramHotkeys[2] = btProgramHotkey2;

            for (int i = 0; i < 3; i++)
            {
                HotkeyHandler.InitializeHotkey(i, tbHotkeys[i], btHotkeys[i], btProgramHotkeys[i]);
            }
        }

        /// <summary>
        /// The id selects the row's controls from the arrays filled in InitializeHotkeysTab.
        /// </summary>
        private void btHotkeyClick(int id)
        {
            HotkeyHandler.HotkeyClicked(id, tbHotkeys[id], btHotkeys[id], btProgramHotkeys[id]);
        }

        private void btProgramHotkeyClick(int id)
        {
            HotkeyHandler.ProgramHotkeyClicked(id, tbHotkeys[id], btHotkeys[id], btProgramHotkeys[id]);
        }

        private void btHotkey0_Click(object sender, EventArgs e)
        {
            btHotkeyClick(0);
        }
        private void btProgramHotkey0_Click(object sender, EventArgs e)
        {
            btProgramHotkeyClick(0);
        }

        private void btHotkey1_Click(object sender, EventArgs e)
        {
            btHotkeyClick(1);
        }
        private void btProgramHotkey1_Click(object sender, EventArgs e)
        {
            btProgramHotkeyClick(1);
        }

        private void btHotkey2_Click(object sender, EventArgs e)
        {
            btHotkeyClick(2);
        }
        private void btProgramHotkey2_Click(object sender, EventArgs e)
        {
            btProgramHotkeyClick(2);
        }

        private void btMoreHotkeys_Click(object sender, EventArgs e)
        {
            // Opens the extra controls dialog modally; this form waits until it closes.
            HotkeysForm hotkeys = new HotkeysForm();
            hotkeys.ShowDialog();
        }

        private void picDel0_Click(object sender, EventArgs e)
        {
            // Clearing the name box and deleting the stored hotkey of the same slot happen
            // together, so the row shows empty.
            this.tbHotkey0.Text = "";
            HotkeyHandler.DeleteHotkey(0);
        }

        private void picDel1_Click(object sender, EventArgs e)
        {
            this.tbHotkey1.Text = "";
            HotkeyHandler.DeleteHotkey(1);
        }

        private void picDel2_Click(object sender, EventArgs e)
        {
            this.tbHotkey2.Text = "";
            HotkeyHandler.DeleteHotkey(2);
        }
    }
}
