namespace TeldaVik
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.updateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btMinimize = new System.Windows.Forms.Button();
            this.lbIPValue = new System.Windows.Forms.Label();
            this.lbIP = new System.Windows.Forms.Label();
            this.lbVersionValue = new System.Windows.Forms.Label();
            this.lbStatusValue = new System.Windows.Forms.Label();
            this.lbNameValue = new System.Windows.Forms.Label();
            this.lbStatus = new System.Windows.Forms.Label();
            this.lbVersion = new System.Windows.Forms.Label();
            this.lbName = new System.Windows.Forms.Label();
            this.cbAutoStart = new System.Windows.Forms.CheckBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.label7 = new System.Windows.Forms.Label();
            this.btExit = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.lbWarningHeader = new System.Windows.Forms.Label();
            this.lbWarning = new System.Windows.Forms.LinkLabel();
            this.btLog = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabGeneral = new System.Windows.Forms.TabPage();
            this.label24 = new System.Windows.Forms.Label();
            this.cbExtraLog = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lbFAQ = new System.Windows.Forms.Label();
            this.btTroubleshoot = new System.Windows.Forms.Button();
            this.tabPassword = new System.Windows.Forms.TabPage();
            this.btPassword = new System.Windows.Forms.Button();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.lbPassword = new System.Windows.Forms.Label();
            this.cbPassword = new System.Windows.Forms.CheckBox();
            this.tabCloud = new System.Windows.Forms.TabPage();
            this.panelCloud = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.checkedListRemoteClients = new System.Windows.Forms.CheckedListBox();
            this.label17 = new System.Windows.Forms.Label();
            this.lbCloudStatus = new System.Windows.Forms.Label();
            this.cbCloud = new System.Windows.Forms.CheckBox();
            this.tabHotspot = new System.Windows.Forms.TabPage();
            this.lbHotspotWarning = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.tbHotspotKey = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.lbHotspotStatus = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.btHotspot = new System.Windows.Forms.Button();
            this.tabCustomRemote = new System.Windows.Forms.TabPage();
            this.picDel2 = new System.Windows.Forms.PictureBox();
            this.picDel1 = new System.Windows.Forms.PictureBox();
            this.picDel0 = new System.Windows.Forms.PictureBox();
            this.btMoreHotkeys = new System.Windows.Forms.Button();
            this.label21 = new System.Windows.Forms.Label();
            this.btHotkey2 = new System.Windows.Forms.Button();
            this.label22 = new System.Windows.Forms.Label();
            this.btProgramHotkey2 = new System.Windows.Forms.Button();
            this.tbHotkey2 = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.btHotkey1 = new System.Windows.Forms.Button();
            this.label16 = new System.Windows.Forms.Label();
            this.btProgramHotkey1 = new System.Windows.Forms.Button();
            this.tbHotkey1 = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.btHotkey0 = new System.Windows.Forms.Button();
            this.label15 = new System.Windows.Forms.Label();
            this.btProgramHotkey0 = new System.Windows.Forms.Button();
            this.tbHotkey0 = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.tabMicrophone = new System.Windows.Forms.TabPage();
            this.label4 = new System.Windows.Forms.Label();
            this.lbMicrophoneStatus = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.progressBarMicrophone = new System.Windows.Forms.ProgressBar();
            this.cbMicrophone = new System.Windows.Forms.ComboBox();
            this.lbAudioDevice = new System.Windows.Forms.Label();
            this.tabWebcam = new System.Windows.Forms.TabPage();
            this.cbWebcam = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.btTestWebcamStop = new System.Windows.Forms.Button();
            this.btTestWebcam = new System.Windows.Forms.Button();
            this.pictureBoxWebcam = new System.Windows.Forms.PictureBox();
            this.label8 = new System.Windows.Forms.Label();
            this.lbWebcamStatus = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.tabCloudMonitor = new System.Windows.Forms.TabPage();
            this.lbCloudMonitorNumConsegutiveFailures = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.lbCloudMonitorNumFailures = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.lbCloudMonitorNumSuccesses = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.lbCloudMonitorLastSuccessfulCheck = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.lbWarning2 = new System.Windows.Forms.LinkLabel();
            this.lbWarning3 = new System.Windows.Forms.LinkLabel();
            this.lbNoWarning = new System.Windows.Forms.Label();
            this.Files = new System.Windows.Forms.Button();
            this.btUpdate = new System.Windows.Forms.Button();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            this.tabPassword.SuspendLayout();
            this.tabCloud.SuspendLayout();
            this.panelCloud.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.tabHotspot.SuspendLayout();
            this.tabCustomRemote.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picDel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDel0)).BeginInit();
            this.tabMicrophone.SuspendLayout();
            this.tabWebcam.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWebcam)).BeginInit();
            this.tabCloudMonitor.SuspendLayout();
            this.SuspendLayout();
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "PC Remote Server";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.updateToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(113, 48);
            // 
            // updateToolStripMenuItem
            // 
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            this.updateToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.updateToolStripMenuItem.Text = "Update";
            this.updateToolStripMenuItem.Click += new System.EventHandler(this.updateToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // btMinimize
            // 
            this.btMinimize.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btMinimize.Location = new System.Drawing.Point(292, 492);
            this.btMinimize.Margin = new System.Windows.Forms.Padding(2);
            this.btMinimize.Name = "btMinimize";
            this.btMinimize.Size = new System.Drawing.Size(121, 27);
            this.btMinimize.TabIndex = 19;
            this.btMinimize.Text = "Minimize Server";
            this.btMinimize.UseVisualStyleBackColor = true;
            this.btMinimize.Click += new System.EventHandler(this.btMinimize_Click);
            // 
            // lbIPValue
            // 
            this.lbIPValue.AutoSize = true;
            this.lbIPValue.Location = new System.Drawing.Point(140, 100);
            this.lbIPValue.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbIPValue.Name = "lbIPValue";
            this.lbIPValue.Size = new System.Drawing.Size(69, 19);
            this.lbIPValue.TabIndex = 8;
            this.lbIPValue.Text = "Unknown";
            // 
            // lbIP
            // 
            this.lbIP.AutoSize = true;
            this.lbIP.Location = new System.Drawing.Point(6, 100);
            this.lbIP.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbIP.Name = "lbIP";
            this.lbIP.Size = new System.Drawing.Size(81, 19);
            this.lbIP.TabIndex = 7;
            this.lbIP.Text = "IP Address:";
            // 
            // lbVersionValue
            // 
            this.lbVersionValue.AutoSize = true;
            this.lbVersionValue.Location = new System.Drawing.Point(140, 10);
            this.lbVersionValue.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbVersionValue.Name = "lbVersionValue";
            this.lbVersionValue.Size = new System.Drawing.Size(29, 19);
            this.lbVersionValue.TabIndex = 6;
            this.lbVersionValue.Text = "1.0";
            // 
            // lbStatusValue
            // 
            this.lbStatusValue.AutoSize = true;
            this.lbStatusValue.Location = new System.Drawing.Point(140, 40);
            this.lbStatusValue.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbStatusValue.Name = "lbStatusValue";
            this.lbStatusValue.Size = new System.Drawing.Size(62, 19);
            this.lbStatusValue.TabIndex = 5;
            this.lbStatusValue.Text = "Running";
            // 
            // lbNameValue
            // 
            this.lbNameValue.AutoSize = true;
            this.lbNameValue.Location = new System.Drawing.Point(140, 70);
            this.lbNameValue.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbNameValue.Name = "lbNameValue";
            this.lbNameValue.Size = new System.Drawing.Size(114, 19);
            this.lbNameValue.TabIndex = 1;
            this.lbNameValue.Text = "Computer Name";
            // 
            // lbStatus
            // 
            this.lbStatus.AutoSize = true;
            this.lbStatus.Location = new System.Drawing.Point(6, 40);
            this.lbStatus.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(57, 19);
            this.lbStatus.TabIndex = 4;
            this.lbStatus.Text = "Status: ";
            // 
            // lbVersion
            // 
            this.lbVersion.AutoSize = true;
            this.lbVersion.Location = new System.Drawing.Point(6, 10);
            this.lbVersion.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbVersion.Name = "lbVersion";
            this.lbVersion.Size = new System.Drawing.Size(61, 19);
            this.lbVersion.TabIndex = 1;
            this.lbVersion.Text = "Version:";
            // 
            // lbName
            // 
            this.lbName.AutoSize = true;
            this.lbName.Location = new System.Drawing.Point(6, 70);
            this.lbName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(118, 19);
            this.lbName.TabIndex = 0;
            this.lbName.Text = "Computer Name:";
            // 
            // cbAutoStart
            // 
            this.cbAutoStart.AutoSize = true;
            this.cbAutoStart.Checked = true;
            this.cbAutoStart.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAutoStart.Location = new System.Drawing.Point(10, 190);
            this.cbAutoStart.Margin = new System.Windows.Forms.Padding(2);
            this.cbAutoStart.Name = "cbAutoStart";
            this.cbAutoStart.Size = new System.Drawing.Size(323, 23);
            this.cbAutoStart.TabIndex = 5;
            this.cbAutoStart.Text = "Start server automatically when this PC starts";
            this.cbAutoStart.UseVisualStyleBackColor = true;
            this.cbAutoStart.CheckStateChanged += new System.EventHandler(this.cbAutoStart_CheckStateChanged);
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(140, 160);
            this.linkLabel1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(184, 19);
            this.linkLabel1.TabIndex = 2;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "help@desk-app.example";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Calibri", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Location = new System.Drawing.Point(140, 42);
            this.label7.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(271, 42);
            this.label7.TabIndex = 0;
            this.label7.Text = "PC Remote Server";
            // 
            // btExit
            // 
            this.btExit.Location = new System.Drawing.Point(434, 492);
            this.btExit.Margin = new System.Windows.Forms.Padding(2);
            this.btExit.Name = "btExit";
            this.btExit.Size = new System.Drawing.Size(89, 27);
            this.btExit.TabIndex = 20;
            this.btExit.Text = "Exit Server";
            this.btExit.UseVisualStyleBackColor = true;
            this.btExit.Click += new System.EventHandler(this.btExit_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(10, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(1);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(101, 101);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            // 
            // linkLabel2
            // 
            this.linkLabel2.AutoSize = true;
            this.linkLabel2.Location = new System.Drawing.Point(140, 130);
            this.linkLabel2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new System.Drawing.Size(247, 19);
            this.linkLabel2.TabIndex = 8;
            this.linkLabel2.TabStop = true;
            this.linkLabel2.Text = "www.desk-app.example/FAQ.aspx";
            this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // lbWarningHeader
            // 
            this.lbWarningHeader.AutoSize = true;
            this.lbWarningHeader.ForeColor = System.Drawing.Color.Red;
            this.lbWarningHeader.Location = new System.Drawing.Point(9, 432);
            this.lbWarningHeader.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbWarningHeader.Name = "lbWarningHeader";
            this.lbWarningHeader.Size = new System.Drawing.Size(67, 19);
            this.lbWarningHeader.TabIndex = 9;
            this.lbWarningHeader.Text = "Warning:";
            // 
            // lbWarning
            // 
            this.lbWarning.AutoSize = true;
            this.lbWarning.Location = new System.Drawing.Point(70, 432);
            this.lbWarning.Name = "lbWarning";
            this.lbWarning.Size = new System.Drawing.Size(313, 19);
            this.lbWarning.TabIndex = 10;
            this.lbWarning.TabStop = true;
            this.lbWarning.Text = "Password is recommended at Domain network.";
            this.lbWarning.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbWarning_LinkClicked);
            // 
            // btLog
            // 
            this.btLog.Location = new System.Drawing.Point(5, 251);
            this.btLog.Margin = new System.Windows.Forms.Padding(2);
            this.btLog.Name = "btLog";
            this.btLog.Size = new System.Drawing.Size(111, 27);
            this.btLog.TabIndex = 11;
            this.btLog.Text = "Log File";
            this.btLog.UseVisualStyleBackColor = true;
            this.btLog.Click += new System.EventHandler(this.btLog_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabGeneral);
            this.tabControl1.Controls.Add(this.tabPassword);
            this.tabControl1.Controls.Add(this.tabCloud);
            this.tabControl1.Controls.Add(this.tabHotspot);
            this.tabControl1.Controls.Add(this.tabCustomRemote);
            this.tabControl1.Controls.Add(this.tabMicrophone);
            this.tabControl1.Controls.Add(this.tabWebcam);
            this.tabControl1.Controls.Add(this.tabCloudMonitor);
            this.tabControl1.Location = new System.Drawing.Point(12, 90);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(510, 337);
            this.tabControl1.TabIndex = 12;
            // 
            // tabGeneral
            // 
            this.tabGeneral.Controls.Add(this.label24);
            this.tabGeneral.Controls.Add(this.cbExtraLog);
            this.tabGeneral.Controls.Add(this.label1);
            this.tabGeneral.Controls.Add(this.lbFAQ);
            this.tabGeneral.Controls.Add(this.cbAutoStart);
            this.tabGeneral.Controls.Add(this.btTroubleshoot);
            this.tabGeneral.Controls.Add(this.lbIPValue);
            this.tabGeneral.Controls.Add(this.lbVersion);
            this.tabGeneral.Controls.Add(this.lbIP);
            this.tabGeneral.Controls.Add(this.lbVersionValue);
            this.tabGeneral.Controls.Add(this.lbNameValue);
            this.tabGeneral.Controls.Add(this.lbStatusValue);
            this.tabGeneral.Controls.Add(this.btLog);
            this.tabGeneral.Controls.Add(this.lbName);
            this.tabGeneral.Controls.Add(this.linkLabel1);
            this.tabGeneral.Controls.Add(this.lbStatus);
            this.tabGeneral.Controls.Add(this.linkLabel2);
            this.tabGeneral.Location = new System.Drawing.Point(4, 52);
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tabGeneral.Size = new System.Drawing.Size(502, 281);
            this.tabGeneral.TabIndex = 2;
            this.tabGeneral.Text = "General";
            this.tabGeneral.UseVisualStyleBackColor = true;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(319, 160);
            this.label24.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(108, 19);
            this.label24.TabIndex = 18;
            this.label24.Text = "(attach log file)";
            // 
            // cbExtraLog
            // 
            this.cbExtraLog.AutoSize = true;
            this.cbExtraLog.Checked = true;
            this.cbExtraLog.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbExtraLog.Location = new System.Drawing.Point(10, 220);
            this.cbExtraLog.Margin = new System.Windows.Forms.Padding(2);
            this.cbExtraLog.Name = "cbExtraLog";
            this.cbExtraLog.Size = new System.Drawing.Size(350, 23);
            this.cbExtraLog.TabIndex = 17;
            this.cbExtraLog.Text = "Enable extra logging at server for troubleshooting";
            this.cbExtraLog.UseVisualStyleBackColor = true;
            this.cbExtraLog.CheckStateChanged += new System.EventHandler(this.cbExtraLog_CheckStateChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 160);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(128, 19);
            this.label1.TabIndex = 10;
            this.label1.Text = "Customer Support:";
            // 
            // lbFAQ
            // 
            this.lbFAQ.AutoSize = true;
            this.lbFAQ.Location = new System.Drawing.Point(6, 130);
            this.lbFAQ.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbFAQ.Name = "lbFAQ";
            this.lbFAQ.Size = new System.Drawing.Size(39, 19);
            this.lbFAQ.TabIndex = 9;
            this.lbFAQ.Text = "FAQ:";
            // 
            // btTroubleshoot
            // 
            this.btTroubleshoot.Location = new System.Drawing.Point(144, 251);
            this.btTroubleshoot.Margin = new System.Windows.Forms.Padding(2);
            this.btTroubleshoot.Name = "btTroubleshoot";
            this.btTroubleshoot.Size = new System.Drawing.Size(111, 27);
            this.btTroubleshoot.TabIndex = 16;
            this.btTroubleshoot.Text = "Troubleshoot";
            this.btTroubleshoot.UseVisualStyleBackColor = true;
            this.btTroubleshoot.Click += new System.EventHandler(this.btTroubleshoot_Click);
            // 
            // tabPassword
            // 
            this.tabPassword.Controls.Add(this.btPassword);
            this.tabPassword.Controls.Add(this.tbPassword);
            this.tabPassword.Controls.Add(this.lbPassword);
            this.tabPassword.Controls.Add(this.cbPassword);
            this.tabPassword.Location = new System.Drawing.Point(4, 52);
            this.tabPassword.Name = "tabPassword";
            this.tabPassword.Padding = new System.Windows.Forms.Padding(3);
            this.tabPassword.Size = new System.Drawing.Size(502, 281);
            this.tabPassword.TabIndex = 3;
            this.tabPassword.Text = "Password";
            this.tabPassword.UseVisualStyleBackColor = true;
            // 
            // btPassword
            // 
            this.btPassword.Location = new System.Drawing.Point(88, 146);
            this.btPassword.Margin = new System.Windows.Forms.Padding(2);
            this.btPassword.Name = "btPassword";
            this.btPassword.Size = new System.Drawing.Size(101, 27);
            this.btPassword.TabIndex = 12;
            this.btPassword.Text = "Apply";
            this.btPassword.UseVisualStyleBackColor = true;
            this.btPassword.Click += new System.EventHandler(this.btPassword_Click);
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(119, 89);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(133, 27);
            this.tbPassword.TabIndex = 8;
            this.tbPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbPassword_KeyDown);
            // 
            // lbPassword
            // 
            this.lbPassword.AutoSize = true;
            this.lbPassword.Location = new System.Drawing.Point(35, 92);
            this.lbPassword.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbPassword.Name = "lbPassword";
            this.lbPassword.Size = new System.Drawing.Size(79, 19);
            this.lbPassword.TabIndex = 7;
            this.lbPassword.Text = "Password: ";
            // 
            // cbPassword
            // 
            this.cbPassword.AutoSize = true;
            this.cbPassword.Location = new System.Drawing.Point(39, 36);
            this.cbPassword.Margin = new System.Windows.Forms.Padding(2);
            this.cbPassword.Name = "cbPassword";
            this.cbPassword.Size = new System.Drawing.Size(208, 23);
            this.cbPassword.TabIndex = 6;
            this.cbPassword.Text = "Enable password protection";
            this.cbPassword.UseVisualStyleBackColor = true;
            this.cbPassword.CheckStateChanged += new System.EventHandler(this.cbPassword_CheckStateChanged);
            // 
            // tabCloud
            // 
            this.tabCloud.Controls.Add(this.panelCloud);
            this.tabCloud.Controls.Add(this.pictureBox2);
            this.tabCloud.Controls.Add(this.checkedListRemoteClients);
            this.tabCloud.Controls.Add(this.label17);
            this.tabCloud.Controls.Add(this.lbCloudStatus);
            this.tabCloud.Controls.Add(this.cbCloud);
            this.tabCloud.Location = new System.Drawing.Point(4, 52);
            this.tabCloud.Name = "tabCloud";
            this.tabCloud.Padding = new System.Windows.Forms.Padding(3);
            this.tabCloud.Size = new System.Drawing.Size(502, 281);
            this.tabCloud.TabIndex = 6;
            this.tabCloud.Text = "Internet Access";
            this.tabCloud.UseVisualStyleBackColor = true;
            // 
            // panelCloud
            // 
            this.panelCloud.Controls.Add(this.label5);
            this.panelCloud.Location = new System.Drawing.Point(15, 43);
            this.panelCloud.Name = "panelCloud";
            this.panelCloud.Size = new System.Drawing.Size(479, 186);
            this.panelCloud.TabIndex = 25;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 27);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(453, 123);
            this.label5.TabIndex = 23;
            this.label5.Text = resources.GetString("label5.Text");
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(335, 103);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(100, 90);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 24;
            this.pictureBox2.TabStop = false;
            // 
            // checkedListRemoteClients
            // 
            this.checkedListRemoteClients.CheckOnClick = true;
            this.checkedListRemoteClients.FormattingEnabled = true;
            this.checkedListRemoteClients.Location = new System.Drawing.Point(51, 91);
            this.checkedListRemoteClients.Name = "checkedListRemoteClients";
            this.checkedListRemoteClients.Size = new System.Drawing.Size(183, 114);
            this.checkedListRemoteClients.TabIndex = 22;
            this.checkedListRemoteClients.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListRemoteClients_ItemCheck);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(14, 20);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(53, 19);
            this.label17.TabIndex = 19;
            this.label17.Text = "Status:";
            // 
            // lbCloudStatus
            // 
            this.lbCloudStatus.AutoSize = true;
            this.lbCloudStatus.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbCloudStatus.Location = new System.Drawing.Point(73, 20);
            this.lbCloudStatus.Name = "lbCloudStatus";
            this.lbCloudStatus.Size = new System.Drawing.Size(67, 19);
            this.lbCloudStatus.TabIndex = 18;
            this.lbCloudStatus.Text = "Disabled";
            // 
            // cbCloud
            // 
            this.cbCloud.AutoSize = true;
            this.cbCloud.Location = new System.Drawing.Point(17, 50);
            this.cbCloud.Margin = new System.Windows.Forms.Padding(2);
            this.cbCloud.Name = "cbCloud";
            this.cbCloud.Size = new System.Drawing.Size(477, 23);
            this.cbCloud.TabIndex = 13;
            this.cbCloud.Text = "Enable remote access from Internet for the following checked clients:";
            this.cbCloud.UseVisualStyleBackColor = true;
            this.cbCloud.CheckedChanged += new System.EventHandler(this.cbCloud_CheckedChanged);
            // 
            // tabHotspot
            // 
            this.tabHotspot.Controls.Add(this.lbHotspotWarning);
            this.tabHotspot.Controls.Add(this.label14);
            this.tabHotspot.Controls.Add(this.tbHotspotKey);
            this.tabHotspot.Controls.Add(this.label13);
            this.tabHotspot.Controls.Add(this.lbHotspotStatus);
            this.tabHotspot.Controls.Add(this.label12);
            this.tabHotspot.Controls.Add(this.btHotspot);
            this.tabHotspot.Location = new System.Drawing.Point(4, 52);
            this.tabHotspot.Name = "tabHotspot";
            this.tabHotspot.Padding = new System.Windows.Forms.Padding(3);
            this.tabHotspot.Size = new System.Drawing.Size(502, 281);
            this.tabHotspot.TabIndex = 7;
            this.tabHotspot.Text = "Hotspot";
            this.tabHotspot.UseVisualStyleBackColor = true;
            // 
            // lbHotspotWarning
            // 
            this.lbHotspotWarning.Location = new System.Drawing.Point(6, 189);
            this.lbHotspotWarning.Name = "lbHotspotWarning";
            this.lbHotspotWarning.Size = new System.Drawing.Size(476, 83);
            this.lbHotspotWarning.TabIndex = 31;
            this.lbHotspotWarning.Text = resources.GetString("lbHotspotWarning.Text");
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(8, 15);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(488, 78);
            this.label14.TabIndex = 30;
            this.label14.Text = resources.GetString("label14.Text");
            // 
            // tbHotspotKey
            // 
            this.tbHotspotKey.Location = new System.Drawing.Point(116, 103);
            this.tbHotspotKey.Name = "tbHotspotKey";
            this.tbHotspotKey.Size = new System.Drawing.Size(133, 27);
            this.tbHotspotKey.TabIndex = 29;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(51, 111);
            this.label13.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(36, 19);
            this.label13.TabIndex = 28;
            this.label13.Text = "Key:";
            // 
            // lbHotspotStatus
            // 
            this.lbHotspotStatus.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbHotspotStatus.Location = new System.Drawing.Point(112, 145);
            this.lbHotspotStatus.Name = "lbHotspotStatus";
            this.lbHotspotStatus.Size = new System.Drawing.Size(363, 60);
            this.lbHotspotStatus.TabIndex = 27;
            this.lbHotspotStatus.Text = "Unavailable";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(51, 145);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(53, 19);
            this.label12.TabIndex = 26;
            this.label12.Text = "Status:";
            // 
            // btHotspot
            // 
            this.btHotspot.Location = new System.Drawing.Point(286, 103);
            this.btHotspot.Margin = new System.Windows.Forms.Padding(2);
            this.btHotspot.Name = "btHotspot";
            this.btHotspot.Size = new System.Drawing.Size(111, 27);
            this.btHotspot.TabIndex = 23;
            this.btHotspot.Text = "Start Hotspot";
            this.btHotspot.UseVisualStyleBackColor = true;
            this.btHotspot.Click += new System.EventHandler(this.btHotspot_Click);
            // 
            // tabCustomRemote
            // 
            this.tabCustomRemote.Controls.Add(this.picDel2);
            this.tabCustomRemote.Controls.Add(this.picDel1);
            this.tabCustomRemote.Controls.Add(this.picDel0);
            this.tabCustomRemote.Controls.Add(this.btMoreHotkeys);
            this.tabCustomRemote.Controls.Add(this.label21);
            this.tabCustomRemote.Controls.Add(this.btHotkey2);
            this.tabCustomRemote.Controls.Add(this.label22);
            this.tabCustomRemote.Controls.Add(this.btProgramHotkey2);
            this.tabCustomRemote.Controls.Add(this.tbHotkey2);
            this.tabCustomRemote.Controls.Add(this.label23);
            this.tabCustomRemote.Controls.Add(this.label20);
            this.tabCustomRemote.Controls.Add(this.label19);
            this.tabCustomRemote.Controls.Add(this.btHotkey1);
            this.tabCustomRemote.Controls.Add(this.label16);
            this.tabCustomRemote.Controls.Add(this.btProgramHotkey1);
            this.tabCustomRemote.Controls.Add(this.tbHotkey1);
            this.tabCustomRemote.Controls.Add(this.label18);
            this.tabCustomRemote.Controls.Add(this.btHotkey0);
            this.tabCustomRemote.Controls.Add(this.label15);
            this.tabCustomRemote.Controls.Add(this.btProgramHotkey0);
            this.tabCustomRemote.Controls.Add(this.tbHotkey0);
            this.tabCustomRemote.Controls.Add(this.label9);
            this.tabCustomRemote.Controls.Add(this.label6);
            this.tabCustomRemote.Location = new System.Drawing.Point(4, 52);
            this.tabCustomRemote.Name = "tabCustomRemote";
            this.tabCustomRemote.Padding = new System.Windows.Forms.Padding(3);
            this.tabCustomRemote.Size = new System.Drawing.Size(502, 281);
            this.tabCustomRemote.TabIndex = 8;
            this.tabCustomRemote.Text = "Custom Remote";
            this.tabCustomRemote.UseVisualStyleBackColor = true;
            // 
            // picDel2
            // 
            this.picDel2.Image = ((System.Drawing.Image)(resources.GetObject("picDel2.Image")));
            this.picDel2.Location = new System.Drawing.Point(458, 98);
            this.picDel2.Name = "picDel2";
            this.picDel2.Size = new System.Drawing.Size(28, 27);
            this.picDel2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picDel2.TabIndex = 24;
            this.picDel2.TabStop = false;
            this.picDel2.Click += new System.EventHandler(this.picDel2_Click);
            // 
            // picDel1
            // 
            this.picDel1.Image = ((System.Drawing.Image)(resources.GetObject("picDel1.Image")));
            this.picDel1.Location = new System.Drawing.Point(458, 60);
            this.picDel1.Name = "picDel1";
            this.picDel1.Size = new System.Drawing.Size(28, 27);
            this.picDel1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picDel1.TabIndex = 23;
            this.picDel1.TabStop = false;
            this.picDel1.Click += new System.EventHandler(this.picDel1_Click);
            // 
            // picDel0
            // 
            this.picDel0.Image = ((System.Drawing.Image)(resources.GetObject("picDel0.Image")));
            this.picDel0.Location = new System.Drawing.Point(458, 23);
            this.picDel0.Name = "picDel0";
            this.picDel0.Size = new System.Drawing.Size(28, 27);
            this.picDel0.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picDel0.TabIndex = 22;
            this.picDel0.TabStop = false;
            this.picDel0.Click += new System.EventHandler(this.picDel0_Click);
            // 
            // btMoreHotkeys
            // 
            this.btMoreHotkeys.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btMoreHotkeys.Location = new System.Drawing.Point(185, 151);
            this.btMoreHotkeys.Margin = new System.Windows.Forms.Padding(2);
            this.btMoreHotkeys.Name = "btMoreHotkeys";
            this.btMoreHotkeys.Size = new System.Drawing.Size(112, 27);
            this.btMoreHotkeys.TabIndex = 21;
            this.btMoreHotkeys.Text = "More Controls";
            this.btMoreHotkeys.UseVisualStyleBackColor = true;
            this.btMoreHotkeys.Click += new System.EventHandler(this.btMoreHotkeys_Click);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(184, 102);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(54, 19);
            this.label21.TabIndex = 20;
            this.label21.Text = "Action:";
            // 
            // btHotkey2
            // 
            this.btHotkey2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btHotkey2.Location = new System.Drawing.Point(346, 98);
            this.btHotkey2.Margin = new System.Windows.Forms.Padding(2);
            this.btHotkey2.Name = "btHotkey2";
            this.btHotkey2.Size = new System.Drawing.Size(95, 27);
            this.btHotkey2.TabIndex = 19;
            this.btHotkey2.Text = "Keys";
            this.btHotkey2.UseVisualStyleBackColor = true;
            this.btHotkey2.Click += new System.EventHandler(this.btHotkey2_Click);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(320, 102);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(22, 19);
            this.label22.TabIndex = 18;
            this.label22.Text = "or";
            // 
            // btProgramHotkey2
            // 
            this.btProgramHotkey2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btProgramHotkey2.Location = new System.Drawing.Point(243, 98);
            this.btProgramHotkey2.Margin = new System.Windows.Forms.Padding(2);
            this.btProgramHotkey2.Name = "btProgramHotkey2";
            this.btProgramHotkey2.Size = new System.Drawing.Size(75, 27);
            this.btProgramHotkey2.TabIndex = 17;
            this.btProgramHotkey2.Text = "Program";
            this.btProgramHotkey2.UseVisualStyleBackColor = true;
            this.btProgramHotkey2.Click += new System.EventHandler(this.btProgramHotkey2_Click);
            // 
            // tbHotkey2
            // 
            this.tbHotkey2.Location = new System.Drawing.Point(68, 99);
            this.tbHotkey2.MaxLength = 10;
            this.tbHotkey2.Name = "tbHotkey2";
            this.tbHotkey2.Size = new System.Drawing.Size(100, 27);
            this.tbHotkey2.TabIndex = 16;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(11, 102);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(51, 19);
            this.label23.TabIndex = 15;
            this.label23.Text = "Name:";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(184, 65);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(54, 19);
            this.label20.TabIndex = 14;
            this.label20.Text = "Action:";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(184, 27);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(54, 19);
            this.label19.TabIndex = 13;
            this.label19.Text = "Action:";
            // 
            // btHotkey1
            // 
            this.btHotkey1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btHotkey1.Location = new System.Drawing.Point(346, 60);
            this.btHotkey1.Margin = new System.Windows.Forms.Padding(2);
            this.btHotkey1.Name = "btHotkey1";
            this.btHotkey1.Size = new System.Drawing.Size(95, 27);
            this.btHotkey1.TabIndex = 12;
            this.btHotkey1.Text = "Keys";
            this.btHotkey1.UseVisualStyleBackColor = true;
            this.btHotkey1.Click += new System.EventHandler(this.btHotkey1_Click);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(320, 65);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(22, 19);
            this.label16.TabIndex = 11;
            this.label16.Text = "or";
            // 
            // btProgramHotkey1
            // 
            this.btProgramHotkey1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btProgramHotkey1.Location = new System.Drawing.Point(243, 60);
            this.btProgramHotkey1.Margin = new System.Windows.Forms.Padding(2);
            this.btProgramHotkey1.Name = "btProgramHotkey1";
            this.btProgramHotkey1.Size = new System.Drawing.Size(75, 27);
            this.btProgramHotkey1.TabIndex = 10;
            this.btProgramHotkey1.Text = "Program";
            this.btProgramHotkey1.UseVisualStyleBackColor = true;
            this.btProgramHotkey1.Click += new System.EventHandler(this.btProgramHotkey1_Click);
            // 
            // tbHotkey1
            // 
            this.tbHotkey1.Location = new System.Drawing.Point(68, 61);
            this.tbHotkey1.MaxLength = 10;
            this.tbHotkey1.Name = "tbHotkey1";
            this.tbHotkey1.Size = new System.Drawing.Size(100, 27);
            this.tbHotkey1.TabIndex = 9;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(11, 65);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(51, 19);
            this.label18.TabIndex = 8;
            this.label18.Text = "Name:";
            // 
            // btHotkey0
            // 
            this.btHotkey0.BackColor = System.Drawing.Color.Transparent;
            this.btHotkey0.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btHotkey0.Location = new System.Drawing.Point(346, 23);
            this.btHotkey0.Margin = new System.Windows.Forms.Padding(2);
            this.btHotkey0.Name = "btHotkey0";
            this.btHotkey0.Size = new System.Drawing.Size(95, 27);
            this.btHotkey0.TabIndex = 7;
            this.btHotkey0.Text = "Keys";
            this.btHotkey0.UseVisualStyleBackColor = false;
            this.btHotkey0.Click += new System.EventHandler(this.btHotkey0_Click);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(320, 27);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(22, 19);
            this.label15.TabIndex = 6;
            this.label15.Text = "or";
            // 
            // btProgramHotkey0
            // 
            this.btProgramHotkey0.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btProgramHotkey0.Location = new System.Drawing.Point(243, 23);
            this.btProgramHotkey0.Margin = new System.Windows.Forms.Padding(2);
            this.btProgramHotkey0.Name = "btProgramHotkey0";
            this.btProgramHotkey0.Size = new System.Drawing.Size(75, 27);
            this.btProgramHotkey0.TabIndex = 5;
            this.btProgramHotkey0.Text = "Program";
            this.btProgramHotkey0.UseVisualStyleBackColor = true;
            this.btProgramHotkey0.Click += new System.EventHandler(this.btProgramHotkey0_Click);
            // 
            // tbHotkey0
            // 
            this.tbHotkey0.Location = new System.Drawing.Point(68, 23);
            this.tbHotkey0.MaxLength = 10;
            this.tbHotkey0.Name = "tbHotkey0";
            this.tbHotkey0.Size = new System.Drawing.Size(100, 27);
            this.tbHotkey0.TabIndex = 2;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(11, 208);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(475, 56);
            this.label9.TabIndex = 1;
            this.label9.Text = "Note: Requires app reconnect after configuration change.";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(11, 27);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(51, 19);
            this.label6.TabIndex = 0;
            this.label6.Text = "Name:";
            // 
            // tabMicrophone
            // 
            this.tabMicrophone.Controls.Add(this.label4);
            this.tabMicrophone.Controls.Add(this.lbMicrophoneStatus);
            this.tabMicrophone.Controls.Add(this.label3);
            this.tabMicrophone.Controls.Add(this.label2);
            this.tabMicrophone.Controls.Add(this.progressBarMicrophone);
            this.tabMicrophone.Controls.Add(this.cbMicrophone);
            this.tabMicrophone.Controls.Add(this.lbAudioDevice);
            this.tabMicrophone.Location = new System.Drawing.Point(4, 52);
            this.tabMicrophone.Name = "tabMicrophone";
            this.tabMicrophone.Size = new System.Drawing.Size(502, 281);
            this.tabMicrophone.TabIndex = 4;
            this.tabMicrophone.Text = "Microphone";
            this.tabMicrophone.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(7, 211);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(484, 41);
            this.label4.TabIndex = 15;
            this.label4.Text = "Note: This feature is available only in Baby Monitor app to stream audio from PC to phone.";
            // 
            // lbMicrophoneStatus
            // 
            this.lbMicrophoneStatus.AutoSize = true;
            this.lbMicrophoneStatus.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbMicrophoneStatus.Location = new System.Drawing.Point(104, 151);
            this.lbMicrophoneStatus.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbMicrophoneStatus.Name = "lbMicrophoneStatus";
            this.lbMicrophoneStatus.Size = new System.Drawing.Size(101, 19);
            this.lbMicrophoneStatus.TabIndex = 13;
            this.lbMicrophoneStatus.Text = "Disconnected";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(46, 151);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 19);
            this.label3.TabIndex = 12;
            this.label3.Text = "Status:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(46, 99);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 19);
            this.label2.TabIndex = 11;
            this.label2.Text = "Level:";
            // 
            // progressBarMicrophone
            // 
            this.progressBarMicrophone.Location = new System.Drawing.Point(108, 96);
            this.progressBarMicrophone.Maximum = 100;
            this.progressBarMicrophone.Name = "progressBarMicrophone";
            this.progressBarMicrophone.Size = new System.Drawing.Size(244, 23);
            this.progressBarMicrophone.TabIndex = 10;
            // 
            // cbMicrophone
            // 
            this.cbMicrophone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMicrophone.FormattingEnabled = true;
            this.cbMicrophone.Location = new System.Drawing.Point(108, 37);
            this.cbMicrophone.Name = "cbMicrophone";
            this.cbMicrophone.Size = new System.Drawing.Size(244, 27);
            this.cbMicrophone.TabIndex = 9;
            this.cbMicrophone.SelectedIndexChanged += new System.EventHandler(this.cbMicrophone_SelectedIndexChanged);
            // 
            // lbAudioDevice
            // 
            this.lbAudioDevice.AutoSize = true;
            this.lbAudioDevice.Location = new System.Drawing.Point(46, 40);
            this.lbAudioDevice.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbAudioDevice.Name = "lbAudioDevice";
            this.lbAudioDevice.Size = new System.Drawing.Size(57, 19);
            this.lbAudioDevice.TabIndex = 8;
            this.lbAudioDevice.Text = "Device:";
            // 
            // tabWebcam
            // 
            this.tabWebcam.Controls.Add(this.cbWebcam);
            this.tabWebcam.Controls.Add(this.label11);
            this.tabWebcam.Controls.Add(this.btTestWebcamStop);
            this.tabWebcam.Controls.Add(this.btTestWebcam);
            this.tabWebcam.Controls.Add(this.pictureBoxWebcam);
            this.tabWebcam.Controls.Add(this.label8);
            this.tabWebcam.Controls.Add(this.lbWebcamStatus);
            this.tabWebcam.Controls.Add(this.label10);
            this.tabWebcam.Location = new System.Drawing.Point(4, 52);
            this.tabWebcam.Name = "tabWebcam";
            this.tabWebcam.Size = new System.Drawing.Size(502, 281);
            this.tabWebcam.TabIndex = 5;
            this.tabWebcam.Text = "Webcam";
            this.tabWebcam.UseVisualStyleBackColor = true;
            // 
            // cbWebcam
            // 
            this.cbWebcam.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWebcam.FormattingEnabled = true;
            this.cbWebcam.Location = new System.Drawing.Point(308, 145);
            this.cbWebcam.Name = "cbWebcam";
            this.cbWebcam.Size = new System.Drawing.Size(176, 27);
            this.cbWebcam.TabIndex = 27;
            this.cbWebcam.SelectedIndexChanged += new System.EventHandler(this.cbWebcam_SelectedIndexChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(246, 145);
            this.label11.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(57, 19);
            this.label11.TabIndex = 26;
            this.label11.Text = "Device:";
            // 
            // btTestWebcamStop
            // 
            this.btTestWebcamStop.Location = new System.Drawing.Point(308, 97);
            this.btTestWebcamStop.Margin = new System.Windows.Forms.Padding(2);
            this.btTestWebcamStop.Name = "btTestWebcamStop";
            this.btTestWebcamStop.Size = new System.Drawing.Size(101, 27);
            this.btTestWebcamStop.TabIndex = 25;
            this.btTestWebcamStop.Text = "Stop Test";
            this.btTestWebcamStop.UseVisualStyleBackColor = true;
            this.btTestWebcamStop.Click += new System.EventHandler(this.btTestWebcamStop_Click);
            // 
            // btTestWebcam
            // 
            this.btTestWebcam.Location = new System.Drawing.Point(308, 44);
            this.btTestWebcam.Margin = new System.Windows.Forms.Padding(2);
            this.btTestWebcam.Name = "btTestWebcam";
            this.btTestWebcam.Size = new System.Drawing.Size(101, 27);
            this.btTestWebcam.TabIndex = 22;
            this.btTestWebcam.Text = "Start Test";
            this.btTestWebcam.UseVisualStyleBackColor = true;
            this.btTestWebcam.Click += new System.EventHandler(this.btTestWebcam_Click);
            // 
            // pictureBoxWebcam
            // 
            this.pictureBoxWebcam.BackColor = System.Drawing.Color.LightGray;
            this.pictureBoxWebcam.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxWebcam.ErrorImage = null;
            this.pictureBoxWebcam.InitialImage = null;
            this.pictureBoxWebcam.Location = new System.Drawing.Point(16, 21);
            this.pictureBoxWebcam.Name = "pictureBoxWebcam";
            this.pictureBoxWebcam.Size = new System.Drawing.Size(200, 150);
            this.pictureBoxWebcam.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxWebcam.TabIndex = 21;
            this.pictureBoxWebcam.TabStop = false;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(7, 220);
            this.label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(482, 41);
            this.label8.TabIndex = 19;
            this.label8.Text = "Note: This feature is available only in Baby Monitor app to stream video from PC to phone.";
            // 
            // lbWebcamStatus
            // 
            this.lbWebcamStatus.AutoSize = true;
            this.lbWebcamStatus.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbWebcamStatus.Location = new System.Drawing.Point(88, 182);
            this.lbWebcamStatus.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbWebcamStatus.Name = "lbWebcamStatus";
            this.lbWebcamStatus.Size = new System.Drawing.Size(101, 19);
            this.lbWebcamStatus.TabIndex = 18;
            this.lbWebcamStatus.Text = "Disconnected";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(30, 182);
            this.label10.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(53, 19);
            this.label10.TabIndex = 17;
            this.label10.Text = "Status:";
            // 
            // tabCloudMonitor
            // 
            this.tabCloudMonitor.Controls.Add(this.lbCloudMonitorNumConsegutiveFailures);
            this.tabCloudMonitor.Controls.Add(this.label31);
            this.tabCloudMonitor.Controls.Add(this.lbCloudMonitorNumFailures);
            this.tabCloudMonitor.Controls.Add(this.label29);
            this.tabCloudMonitor.Controls.Add(this.lbCloudMonitorNumSuccesses);
            this.tabCloudMonitor.Controls.Add(this.label26);
            this.tabCloudMonitor.Controls.Add(this.lbCloudMonitorLastSuccessfulCheck);
            this.tabCloudMonitor.Controls.Add(this.label25);
            this.tabCloudMonitor.Location = new System.Drawing.Point(4, 52);
            this.tabCloudMonitor.Name = "tabCloudMonitor";
            this.tabCloudMonitor.Size = new System.Drawing.Size(502, 281);
            this.tabCloudMonitor.TabIndex = 9;
            this.tabCloudMonitor.Text = "Cloud Monitor";
            this.tabCloudMonitor.UseVisualStyleBackColor = true;
            // 
            // lbCloudMonitorNumConsegutiveFailures
            // 
            this.lbCloudMonitorNumConsegutiveFailures.AutoSize = true;
            this.lbCloudMonitorNumConsegutiveFailures.Location = new System.Drawing.Point(212, 164);
            this.lbCloudMonitorNumConsegutiveFailures.Name = "lbCloudMonitorNumConsegutiveFailures";
            this.lbCloudMonitorNumConsegutiveFailures.Size = new System.Drawing.Size(17, 19);
            this.lbCloudMonitorNumConsegutiveFailures.TabIndex = 7;
            this.lbCloudMonitorNumConsegutiveFailures.Text = "0";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(18, 164);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(178, 19);
            this.label31.TabIndex = 6;
            this.label31.Text = "Num consegutive failures:";
            // 
            // lbCloudMonitorNumFailures
            // 
            this.lbCloudMonitorNumFailures.AutoSize = true;
            this.lbCloudMonitorNumFailures.Location = new System.Drawing.Point(212, 118);
            this.lbCloudMonitorNumFailures.Name = "lbCloudMonitorNumFailures";
            this.lbCloudMonitorNumFailures.Size = new System.Drawing.Size(17, 19);
            this.lbCloudMonitorNumFailures.TabIndex = 5;
            this.lbCloudMonitorNumFailures.Text = "0";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(18, 118);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(96, 19);
            this.label29.TabIndex = 4;
            this.label29.Text = "Num failures:";
            // 
            // lbCloudMonitorNumSuccesses
            // 
            this.lbCloudMonitorNumSuccesses.AutoSize = true;
            this.lbCloudMonitorNumSuccesses.Location = new System.Drawing.Point(212, 74);
            this.lbCloudMonitorNumSuccesses.Name = "lbCloudMonitorNumSuccesses";
            this.lbCloudMonitorNumSuccesses.Size = new System.Drawing.Size(17, 19);
            this.lbCloudMonitorNumSuccesses.TabIndex = 3;
            this.lbCloudMonitorNumSuccesses.Text = "0";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(18, 74);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(113, 19);
            this.label26.TabIndex = 2;
            this.label26.Text = "Num successes:";
            // 
            // lbCloudMonitorLastSuccessfulCheck
            // 
            this.lbCloudMonitorLastSuccessfulCheck.AutoSize = true;
            this.lbCloudMonitorLastSuccessfulCheck.Location = new System.Drawing.Point(212, 28);
            this.lbCloudMonitorLastSuccessfulCheck.Name = "lbCloudMonitorLastSuccessfulCheck";
            this.lbCloudMonitorLastSuccessfulCheck.Size = new System.Drawing.Size(47, 19);
            this.lbCloudMonitorLastSuccessfulCheck.TabIndex = 1;
            this.lbCloudMonitorLastSuccessfulCheck.Text = "Never";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(18, 28);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(170, 19);
            this.label25.TabIndex = 0;
            this.label25.Text = "Last successful check at:";
            // 
            // lbWarning2
            // 
            this.lbWarning2.AutoSize = true;
            this.lbWarning2.Location = new System.Drawing.Point(9, 451);
            this.lbWarning2.Name = "lbWarning2";
            this.lbWarning2.Size = new System.Drawing.Size(390, 19);
            this.lbWarning2.TabIndex = 13;
            this.lbWarning2.TabStop = true;
            this.lbWarning2.Text = "Connect to WiFi access point to which phone is connected.";
            this.lbWarning2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbWarning2_LinkClicked);
            // 
            // lbWarning3
            // 
            this.lbWarning3.AutoSize = true;
            this.lbWarning3.Location = new System.Drawing.Point(9, 470);
            this.lbWarning3.Name = "lbWarning3";
            this.lbWarning3.Size = new System.Drawing.Size(422, 19);
            this.lbWarning3.TabIndex = 14;
            this.lbWarning3.TabStop = true;
            this.lbWarning3.Text = "If roamed, reconnect phone && PC to select closest access point.";
            this.lbWarning3.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbWarning3_LinkClicked);
            // 
            // lbNoWarning
            // 
            this.lbNoWarning.AutoSize = true;
            this.lbNoWarning.Location = new System.Drawing.Point(98, 451);
            this.lbNoWarning.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbNoWarning.Name = "lbNoWarning";
            this.lbNoWarning.Size = new System.Drawing.Size(259, 19);
            this.lbNoWarning.TabIndex = 15;
            this.lbNoWarning.Text = "Go to the app to auto-discover this PC.";
            // 
            // Files
            // 
            this.Files.Location = new System.Drawing.Point(16, 492);
            this.Files.Name = "Files";
            this.Files.Size = new System.Drawing.Size(125, 27);
            this.Files.TabIndex = 17;
            this.Files.Text = "Transferred Files";
            this.Files.UseVisualStyleBackColor = true;
            this.Files.Click += new System.EventHandler(this.Files_Click);
            // 
            // btUpdate
            // 
            this.btUpdate.Location = new System.Drawing.Point(160, 492);
            this.btUpdate.Margin = new System.Windows.Forms.Padding(2);
            this.btUpdate.Name = "btUpdate";
            this.btUpdate.Size = new System.Drawing.Size(111, 27);
            this.btUpdate.TabIndex = 18;
            this.btUpdate.Text = "Update Server";
            this.btUpdate.UseVisualStyleBackColor = true;
            this.btUpdate.Click += new System.EventHandler(this.btUpdate_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.btMinimize;
            this.ClientSize = new System.Drawing.Size(534, 531);
            this.Controls.Add(this.btUpdate);
            this.Controls.Add(this.Files);
            this.Controls.Add(this.lbNoWarning);
            this.Controls.Add(this.lbWarning3);
            this.Controls.Add(this.lbWarning2);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.lbWarning);
            this.Controls.Add(this.lbWarningHeader);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btMinimize);
            this.Controls.Add(this.btExit);
            this.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.Text = "PC Remote Server";
            this.TransparencyKey = System.Drawing.SystemColors.MenuHighlight;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabGeneral.ResumeLayout(false);
            this.tabGeneral.PerformLayout();
            this.tabPassword.ResumeLayout(false);
            this.tabPassword.PerformLayout();
            this.tabCloud.ResumeLayout(false);
            this.tabCloud.PerformLayout();
            this.panelCloud.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.tabHotspot.ResumeLayout(false);
            this.tabHotspot.PerformLayout();
            this.tabCustomRemote.ResumeLayout(false);
            this.tabCustomRemote.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picDel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDel0)).EndInit();
            this.tabMicrophone.ResumeLayout(false);
            this.tabMicrophone.PerformLayout();
            this.tabWebcam.ResumeLayout(false);
            this.tabWebcam.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWebcam)).EndInit();
            this.tabCloudMonitor.ResumeLayout(false);
            this.tabCloudMonitor.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.Button btMinimize;
        private System.Windows.Forms.Label lbStatusValue;
        private System.Windows.Forms.Label lbNameValue;
        private System.Windows.Forms.Label lbStatus;
        private System.Windows.Forms.Label lbName;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lbVersion;
        private System.Windows.Forms.CheckBox cbAutoStart;
        private System.Windows.Forms.Button btExit;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lbVersionValue;
        private System.Windows.Forms.LinkLabel linkLabel2;
        private System.Windows.Forms.Label lbIPValue;
        private System.Windows.Forms.Label lbIP;
        private System.Windows.Forms.Label lbWarningHeader;
        private System.Windows.Forms.ToolStripMenuItem updateToolStripMenuItem;
        private System.Windows.Forms.LinkLabel lbWarning;
        private System.Windows.Forms.Button btLog;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabGeneral;
        private System.Windows.Forms.TabPage tabPassword;
        private System.Windows.Forms.Button btPassword;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.Label lbPassword;
        private System.Windows.Forms.CheckBox cbPassword;
        private System.Windows.Forms.LinkLabel lbWarning2;
        private System.Windows.Forms.Label lbFAQ;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel lbWarning3;
        private System.Windows.Forms.Label lbNoWarning;
        private System.Windows.Forms.TabPage tabMicrophone;
        private System.Windows.Forms.ComboBox cbMicrophone;
        private System.Windows.Forms.Label lbAudioDevice;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ProgressBar progressBarMicrophone;
        private System.Windows.Forms.Label lbMicrophoneStatus;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TabPage tabWebcam;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lbWebcamStatus;
        private System.Windows.Forms.Label label10;
        public System.Windows.Forms.PictureBox pictureBoxWebcam;
        private System.Windows.Forms.Button btTestWebcam;
        private System.Windows.Forms.Button btTestWebcamStop;
        private System.Windows.Forms.TabPage tabCloud;
        private System.Windows.Forms.CheckBox cbCloud;
        private System.Windows.Forms.Button btTroubleshoot;
        private System.Windows.Forms.ComboBox cbWebcam;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TabPage tabHotspot;
        private System.Windows.Forms.Button btHotspot;
        private System.Windows.Forms.Label lbHotspotStatus;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button Files;
        private System.Windows.Forms.TextBox tbHotspotKey;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label lbCloudStatus;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.CheckedListBox checkedListRemoteClients;
        private System.Windows.Forms.Label lbHotspotWarning;
        private System.Windows.Forms.TabPage tabCustomRemote;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btHotkey0;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Button btProgramHotkey0;
        private System.Windows.Forms.TextBox tbHotkey0;
        private System.Windows.Forms.Button btHotkey1;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button btProgramHotkey1;
        private System.Windows.Forms.TextBox tbHotkey1;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Button btHotkey2;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Button btProgramHotkey2;
        private System.Windows.Forms.TextBox tbHotkey2;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Button btMoreHotkeys;
        private System.Windows.Forms.Button btUpdate;
        private System.Windows.Forms.CheckBox cbExtraLog;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TabPage tabCloudMonitor;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label lbCloudMonitorLastSuccessfulCheck;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label lbCloudMonitorNumSuccesses;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label lbCloudMonitorNumConsegutiveFailures;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label lbCloudMonitorNumFailures;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Panel panelCloud;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.PictureBox picDel0;
        private System.Windows.Forms.PictureBox picDel1;
        private System.Windows.Forms.PictureBox picDel2;
    }
}
