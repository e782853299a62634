/*
 * Shows one troubleshooting result chosen by a TroubleshootCode. Both constructors go through
 * Init, which builds the controls, sets the message text and logs the result for most codes. For
 * CheckPhoneIP it instead shows an IP entry panel filled in from the PC's network address. The
 * Test button checks the entered address, then checks that it is on the PC's subnet, and then
 * starts a worker thread. That thread pings the phone up to three times and hands the outcome back
 * to the UI thread through Invoke, where the controls are re-enabled and a message box reports the
 * result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using System.Diagnostics;

namespace TeldaVik
{
    public class TroubleshootForm : Form
    {
        /// <summary>
        /// Each value selects a message in Init. Only MultipleNetworks, NoNetwork, DomainNetwork
        /// and PublicNetwork have a case in linkHelp_LinkClicked, so clicking the link for any
        /// other code does nothing.
        /// </summary>
        public enum TroubleshootCode
        {
            MultipleNetworks,
            NoNetwork,
            DomainNetwork,
            PublicNetwork,
            CheckPhoneIP,
            VMWare, 
            VirtualBox,
        };

        /// <summary>
        /// Set once in Init and read again by linkHelp_LinkClicked to pick what to open.
        /// </summary>
        private TroubleshootForm.TroubleshootCode troubleshootCode; //Indicates the type of troubleshooting message to display

        //Set of variables used for Phone IP address troubleshooting
        private IPAddress ipAddress;
        /// <summary>
        /// networkAddress and netmask are read only on the CheckPhoneIP path, to fill the boxes and
        /// to run the subnet check, so that path needs the four-argument constructor.
        /// </summary>
        private IPAddress networkAddress;
        private IPAddress netmask;
        /// <summary>
        /// Written by btTestIP_Click before the worker thread starts, then read by TestPhoneIP on
        /// that thread and by TestPhoneIPResult on the UI thread.
        /// </summary>
        private IPAddress phoneIP;
        /// <summary>
        /// Holds the worker started by btTestIP_Click; the reference is only assigned, never joined
        /// or checked.
        /// </summary>
        private Thread threadTestPhoneIP;
        /// <summary>
        /// Its signature matches TestPhoneIPResult so the worker can pass its bool through
        /// Control.Invoke.
        /// </summary>
        private delegate void TestPhoneIPResultDelegate(bool successful);

        //Form controls
        private IContainer components;
        private Label lbMessage;
        private LinkLabel linkHelp;
        private Button btClose;
        private TextBox tbIP1;
        private Label label1;
        private Panel panel1;
        private TextBox tbIP4;
        private TextBox tbIP2;
        private Label label3;
        private TextBox tbIP3;
        private Label label2;
        private Button btTestIP;
        private Label lbWait;

        //Set of parameteriezed constructors
        public TroubleshootForm(TroubleshootForm.TroubleshootCode code, IPAddress ipv4Address, IPAddress ipv4NetworkAddress, IPAddress ipv4Netmask)
        {
            ipAddress = ipv4Address;
            networkAddress = ipv4NetworkAddress;
            netmask = ipv4Netmask;
            Init(code);
        }

        /// <summary>
        /// Leaves ipAddress, networkAddress and netmask null, so this constructor suits every code
        /// except CheckPhoneIP.
        /// </summary>
        public TroubleshootForm(TroubleshootForm.TroubleshootCode code)
        {
            Init(code);
        }
        
        //Initializer method must be called from the constructor
        private void Init (TroubleshootForm.TroubleshootCode code)
        {
            // Must come first: the switch below writes to lbMessage, linkHelp, panel1 and the IP
            // boxes, which only exist after this call.
            InitializeComponent();
            panel1.Visible = false;
            troubleshootCode = code;

            // Display appropriate text message based on the troubleshooting code
            switch (troubleshootCode)
            {
                case TroubleshootForm.TroubleshootCode.MultipleNetworks:
                    lbMessage.Text = "Error 2000: PC is connected to multiple networks. Connect only to the WiFi network to which Phone is connected.";
                    LogHandler.WriteLine("Troubleshooting result: " + lbMessage.Text);
                    break;
                case TroubleshootForm.TroubleshootCode.NoNetwork:
                    lbMessage.Text = "Error 2001: PC is not connected to any network. Connect to the WiFi network to which Phone is connected.";
                    LogHandler.WriteLine("Troubleshooting result: " + lbMessage.Text);
                    break;
                case TroubleshootForm.TroubleshootCode.DomainNetwork:
                    lbMessage.Text = "Error 2002: A few Domain network policies do not allow incoming connections from non-Domain network devices (phone).";
                    LogHandler.WriteLine("Troubleshooting result: " + lbMessage.Text);
                    break;
                case TroubleshootForm.TroubleshootCode.PublicNetwork:
                    lbMessage.Text = "Error 1004: PC is connected to a public network. Change network category to private (home/work) from Network & Sharing Center.";
                    LogHandler.WriteLine("Troubleshooting result: " + lbMessage.Text);
                    break;
                case TroubleshootForm.TroubleshootCode.CheckPhoneIP:
                    // Unlike the other cases, nothing is logged here; the result is logged after
                    // the user runs the test.
                    lbMessage.Text = "Enter Phone's IP address. You can get it from Phone->Settings->WiFi->Tap connected network for 3 seconds->Edit.";
                    linkHelp.Visible = false;
                    panel1.Visible = true;

                    //Initialize text boxes with the network address of the PC
                    byte[] bytes = networkAddress.GetAddressBytes();
                    tbIP1.Text = bytes[0].ToString();
                    tbIP2.Text = bytes[1].ToString();
                    tbIP3.Text = bytes[2].ToString();
                    tbIP4.Text = bytes[3].ToString();

                    break;
                case TroubleshootForm.TroubleshootCode.VMWare:
                    lbMessage.Text = "VMware is incompatible with auto-discovery. Disable VMware adapter from Network & Sharing Center -> Change adapter settings.";
                    LogHandler.WriteLine("Troubleshooting result: " + lbMessage.Text);
                    break;
                case TroubleshootForm.TroubleshootCode.VirtualBox:
                    lbMessage.Text = "VirtualBox is incompatible with auto-discovery. Disable VirtualBox adapter from Network & Sharing Center -> Change adapter settings.";
                    LogHandler.WriteLine("Troubleshooting result: " + lbMessage.Text);
                    break;

            }
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            //Simply close the troubleshooting form
            Close();
        }

        /// <summary>
        /// Runs the help action for the current code. For PublicNetwork it starts two processes: a
        /// web page and the Network and Sharing Center.
        /// </summary>
        private void linkHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            //Open appropriate help link
            switch (troubleshootCode)
            {
                case TroubleshootForm.TroubleshootCode.MultipleNetworks:
                    Process.Start("ncpa.cpl");
                    break;
                case TroubleshootForm.TroubleshootCode.NoNetwork:
                    Process.Start("ncpa.cpl");
                    break;
                case TroubleshootForm.TroubleshootCode.DomainNetwork:
                    Process.Start("http://help.example/FAQ.aspx");
                    break;
                case TroubleshootForm.TroubleshootCode.PublicNetwork:
                    Process.Start("http://blog.example/2012/02/23/error-message-computer-is-connected-to-a-public-network/");
                    Process.Start("control.exe", "/name Microsoft.NetworkAndSharingCenter");
                    break;
            }
        }

        /*
         * Method runs on a dedicated thread to test phone IP address entered
         * by the user
         * */
        private void TestPhoneIP()
        {
            // Runs on the worker thread started by btTestIP_Click, so it must not touch controls
            // directly; all UI work goes through Invoke at the end.
            bool successful = false;
            Ping pingSender = new Ping();

            // Up to three attempts, stopping at the first reply whose status is Success; three
            // failed replies or throws leave successful false.
            for (int i = 0; i < 3; i++)
            {
                //Send a ICMP message to the Phone's IP address
                PingReply reply;
                try
                {
                    // Send blocks this thread until a reply or a timeout.
                    reply = pingSender.Send(phoneIP);
                }
                catch (Exception exp)
                {
                    // Sending can fail, for example while the network is down (PingException, or a
                    // SocketException under Mono): that attempt failed.
                    LogHandler.WriteLine("Result of ping from PC to Phone: " + exp.Message);
                    // A throw counts as a failed attempt, and the loop moves on to the next try.
                    continue;
                }

                //Display Pinging status
                LogHandler.WriteLine("Result of ping from PC to Phone: " + reply.Status);
                
                //No need to retry if Ping was a success
                if (reply.Status == IPStatus.Success)
                {
                    successful = true;
                    break;
                }
            }
            pingSender.Dispose();
    
            // Control.Invoke runs TestPhoneIPResult on the UI thread and waits for it. If the form
            // can no longer be invoked, the exception is swallowed and the result is dropped
            // without a message.
            try
            {
                //Tranfer the control to the main thread (caller thread)
                this.Invoke(new TestPhoneIPResultDelegate(TestPhoneIPResult), successful);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Runs on the UI thread and undoes the locking done in btTestIP_Click before reporting. A
        /// successful ping means the PC can reach the phone, so the message points at incoming
        /// traffic to the PC instead.
        /// </summary>
        private void TestPhoneIPResult (bool successful)
        {
            //Enable back buttons
            btTestIP.Text = "Test";
            btTestIP.Enabled = true;
            btClose.Enabled = true;
            lbWait.Visible = false; 

            if (successful == true)
            {
                //Display appropriate message
                string message = String.Format("Error 2004: Your PC ({0}) is able to " +
                    "connect to Phone ({1}) but Phone is unable to connect to PC.\n\n" +
                    "Some firewall or anti-virus on PC is blocking incoming connection " +
                    "from Phone. Try temporarily turning-off security software and if it works " +
                    "then add exception for incoming TCP and UDP packets on port 61314.\n\n" +
                    "Also try disabling phone's data connection (3G) from " +
                    "Phone->Settings->Cellular->Data Connection.",
                    ipAddress, phoneIP);
                LogHandler.WriteLine("Troubleshooting result: " + message);
                MessageBox.Show(message, "Network Issue", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                //Display appropriate message
                string message = String.Format("Error 2005: Your PC ({0}) is unable to " +
                    "connect to Phone ({1}).\n\nIt looks like some router/network issue. Try this trick:\n(1) Restart wireless router\n(2) " +
                    "Wait for PC to be connected to the Internet\n(3) Restart PC Remote Server\n(4) Reconnect from app\n\n" +
                    "Also try disabling phone's data connection (3G) from " +
                    "Phone->Settings->Cellular->Data Connection.",
                    ipAddress, phoneIP);
                LogHandler.WriteLine("Troubleshooting result: " + message);
                MessageBox.Show(message, "Network Issue", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Checks run in order, and each failure shows a box and returns before any thread starts:
        /// first parse, then last box "0" or "1", then same as PC, then same subnet.
        /// </summary>
        private void btTestIP_Click(object sender, EventArgs e)
        {
            bool invalidIP = false; 
            
            //First test if IP address is valid or not 
            try
            {        
                // Joins the four boxes with dots; an empty or non-numeric box makes Parse throw,
                // which is reported as an invalid address below.
                phoneIP = IPAddress.Parse(String.Format("{0}.{1}.{2}.{3}",
                    tbIP1.Text, tbIP2.Text, tbIP3.Text, tbIP4.Text));
            }
            catch (Exception)
            {
                //Exception raised if Phone IP address is invalid
                invalidIP = true;
            }

            if (invalidIP)
            {
                MessageBox.Show("Enter valid Phone IP address (e.g. 192.168.1.13)",
                    "Invalid IP address", MessageBoxButtons.OK, MessageBoxIcon.Error); 
                return;
            }

            // Compares the raw text of the last box, not the parsed value.
            if (tbIP4.Text.Equals("0"))
            {
                //Display troubleshooting message
                MessageBox.Show("Enter valid Phone IP address (e.g. 192.168.1.13). " +
                    "It cannot end with 0.",
                    "Invalid IP address", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return; 
            }

            if (tbIP4.Text.Equals("1"))
            {
                //Display troubleshooting message
                MessageBox.Show("Enter valid Phone IP address (e.g. 192.168.1.13). " +
                    "It cannot end with 1.",
                    "Invalid IP address", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Compares the string forms of the two addresses, since ipAddress comes from the
            // caller and phoneIP was just parsed.
            if (ipAddress.ToString().Equals(phoneIP.ToString()))
            {
                MessageBox.Show("Enter valid Phone IP address (e.g. 192.168.1.13). " +
                    "It cannot be same as your PC IP address.",
                    "Invalid IP address", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return; 
            }

            LogHandler.WriteLine("Troubleshooting using phone IP address: " + phoneIP);

            //Make sure that both PC and Phone are connected to the network  
            //by comparing the Phone IP address under the PC's netmask against the network address
            byte[] bytes = networkAddress.GetAddressBytes(); 
            byte[] maskBytes = netmask.GetAddressBytes();
            if (bytes[0] != (maskBytes[0] & Int32.Parse(tbIP1.Text)) ||
                bytes[1] != (maskBytes[1] & Int32.Parse(tbIP2.Text)) ||
                bytes[2] != (maskBytes[2] & Int32.Parse(tbIP3.Text)) ||
                bytes[3] != (maskBytes[3] & Int32.Parse(tbIP4.Text)) )
            {
                //Display appropriate message
                string message = String.Format("Error 2003: Your Phone is connected to a different network. " +
                    "IP address of PC is {0} and IP address of Phone is {1}." +
                    " PC and Phone must be connected to the same network.",
                    ipAddress.ToString(), phoneIP.ToString()); 
                LogHandler.WriteLine("Troubleshooting result: " + message);
                MessageBox.Show(message,
                "Different Phone Network", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return; 
            }

            // Test and Close stay disabled until TestPhoneIPResult re-enables them, which stops a
            // second test from being started while one is running.
            btTestIP.Text = "Testing...";
            btTestIP.Enabled = false;
            btClose.Enabled = false;
            panel1.Focus(); //Lose focus of the Test button to avoid blue border

            //Display a status panel
            lbWait.Visible = true; 

            //Spawn a new thread to send ping requests to the phone
            threadTestPhoneIP = new Thread(TestPhoneIP);
            // A new Thread is a foreground thread by default, so a running test keeps the process
            // alive until its pings finish.
            threadTestPhoneIP.Start();
        }

        /// <summary>
        /// Disposes the components container when called with disposing true, then lets the base
        /// Form release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places all controls. The texts set here are defaults: Init replaces lbMessage
        /// for every code, and the prefilled 192.168.1 is overwritten for CheckPhoneIP. Because
        /// btClose is the CancelButton and has DialogResult.Cancel, pressing Esc closes the dialog
        /// too.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TroubleshootForm));
            this.lbMessage = new Label();
            this.linkHelp = new LinkLabel();
            this.btClose = new Button();
            this.tbIP1 = new TextBox();
            this.label1 = new Label();
            this.panel1 = new Panel();
            this.btTestIP = new Button();
            this.tbIP4 = new TextBox();
            this.tbIP2 = new TextBox();
            this.label3 = new Label();
            this.tbIP3 = new TextBox();
            this.label2 = new Label();
            this.lbWait = new Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbMessage
            // 
            this.lbMessage.Location = new Point(29, 24);
            this.lbMessage.Margin = new Padding(2, 0, 2, 0);
            this.lbMessage.Name = "lbMessage";
            this.lbMessage.Size = new Size(364, 73);
            this.lbMessage.TabIndex = 1;
            this.lbMessage.Text = "Enter Phone's IP address. Go to the Phone and follow these steps to get its IP address: Settings -> WiFi -> Tap connected network.";
            // 
            // linkHelp
            // 
            this.linkHelp.AutoSize = true;
            this.linkHelp.Location = new Point(154, 181);
            this.linkHelp.Name = "linkHelp";
            this.linkHelp.Size = new Size(119, 19);
            this.linkHelp.TabIndex = 2;
            this.linkHelp.TabStop = true;
            this.linkHelp.Text = "Need more help?";
            this.linkHelp.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkHelp_LinkClicked);
            // 
            // btClose
            // 
            this.btClose.DialogResult = DialogResult.Cancel;
            this.btClose.Location = new Point(158, 142);
            this.btClose.Margin = new Padding(2);
            this.btClose.Name = "btClose";
            this.btClose.Size = new Size(101, 27);
            this.btClose.TabIndex = 12;
            this.btClose.Text = "Close";
            this.btClose.UseVisualStyleBackColor = true;
            this.btClose.Click += new EventHandler(this.btClose_Click);
            // 
            // tbIP1
            // 
            this.tbIP1.Location = new Point(3, 3);
            this.tbIP1.Name = "tbIP1";
            this.tbIP1.Size = new Size(34, 27);
            this.tbIP1.TabIndex = 13;
            this.tbIP1.Text = "192";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(43, 6);
            this.label1.Name = "label1";
            this.label1.Size = new Size(13, 19);
            this.label1.TabIndex = 14;
            this.label1.Text = ".";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btTestIP);
            this.panel1.Controls.Add(this.tbIP4);
            this.panel1.Controls.Add(this.tbIP2);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.tbIP3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.tbIP1);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new Point(33, 100);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(344, 37);
            this.panel1.TabIndex = 15;
            // 
            // btTestIP
            // 
            this.btTestIP.Location = new Point(219, 2);
            this.btTestIP.Margin = new Padding(2);
            this.btTestIP.Name = "btTestIP";
            this.btTestIP.Size = new Size(101, 27);
            this.btTestIP.TabIndex = 20;
            this.btTestIP.Text = "Test";
            this.btTestIP.UseVisualStyleBackColor = true;
            this.btTestIP.Click += new EventHandler(this.btTestIP_Click);
            // 
            // tbIP4
            // 
            this.tbIP4.Location = new Point(180, 3);
            this.tbIP4.Name = "tbIP4";
            this.tbIP4.Size = new Size(34, 27);
            this.tbIP4.TabIndex = 16;
            // 
            // tbIP2
            // 
            this.tbIP2.Location = new Point(62, 3);
            this.tbIP2.Name = "tbIP2";
            this.tbIP2.Size = new Size(34, 27);
            this.tbIP2.TabIndex = 14;
            this.tbIP2.Text = "168";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(102, 6);
            this.label3.Name = "label3";
            this.label3.Size = new Size(13, 19);
            this.label3.TabIndex = 18;
            this.label3.Text = ".";
            // 
            // tbIP3
            // 
            this.tbIP3.Location = new Point(121, 3);
            this.tbIP3.Name = "tbIP3";
            this.tbIP3.Size = new Size(34, 27);
            this.tbIP3.TabIndex = 15;
            this.tbIP3.Text = "1";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(161, 6);
            this.label2.Name = "label2";
            this.label2.Size = new Size(13, 19);
            this.label2.TabIndex = 16;
            this.label2.Text = ".";
            // 
            // lbWait
            // 
            this.lbWait.AutoSize = true;
            this.lbWait.Location = new Point(111, 181);
            this.lbWait.Name = "lbWait";
            this.lbWait.Size = new Size(191, 19);
            this.lbWait.TabIndex = 16;
            this.lbWait.Text = "Wait for about 10 seconds...";
            this.lbWait.Visible = false;
            // 
            // TroubleshootForm
            // 
            this.AutoScaleDimensions = new SizeF(8F, 19F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.CancelButton = this.btClose;
            this.ClientSize = new Size(422, 209);
            this.Controls.Add(this.lbWait);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btClose);
            this.Controls.Add(this.linkHelp);
            this.Controls.Add(this.lbMessage);
            this.Font = new Font("Calibri", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TroubleshootForm";
            this.Text = "PC Remote - Troubleshooting Result";
            this.TransparencyKey = SystemColors.MenuHighlight;
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
