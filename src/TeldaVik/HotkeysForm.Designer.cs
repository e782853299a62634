namespace TeldaVik
{
    partial class HotkeysForm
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HotkeysForm));
            this.label21 = new System.Windows.Forms.Label();
            this.btHotkey5 = new System.Windows.Forms.Button();
            this.label22 = new System.Windows.Forms.Label();
            this.btProgramHotkey5 = new System.Windows.Forms.Button();
            this.tbHotkey5 = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.btHotkey4 = new System.Windows.Forms.Button();
            this.label16 = new System.Windows.Forms.Label();
            this.btProgramHotkey4 = new System.Windows.Forms.Button();
            this.tbHotkey4 = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.btHotkey3 = new System.Windows.Forms.Button();
            this.label15 = new System.Windows.Forms.Label();
            this.btProgramHotkey3 = new System.Windows.Forms.Button();
            this.tbHotkey3 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btHotkey8 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.btProgramHotkey8 = new System.Windows.Forms.Button();
            this.tbHotkey8 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btHotkey7 = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.btProgramHotkey7 = new System.Windows.Forms.Button();
            this.tbHotkey7 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.btHotkey6 = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.btProgramHotkey6 = new System.Windows.Forms.Button();
            this.tbHotkey6 = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.btHotkey14 = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.btProgramHotkey14 = new System.Windows.Forms.Button();
            this.tbHotkey14 = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.btHotkey13 = new System.Windows.Forms.Button();
            this.label24 = new System.Windows.Forms.Label();
            this.btProgramHotkey13 = new System.Windows.Forms.Button();
            this.tbHotkey13 = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.btHotkey12 = new System.Windows.Forms.Button();
            this.label26 = new System.Windows.Forms.Label();
            this.btProgramHotkey12 = new System.Windows.Forms.Button();
            this.tbHotkey12 = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.btHotkey11 = new System.Windows.Forms.Button();
            this.label29 = new System.Windows.Forms.Label();
            this.btProgramHotkey11 = new System.Windows.Forms.Button();
            this.tbHotkey11 = new System.Windows.Forms.TextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.btHotkey10 = new System.Windows.Forms.Button();
            this.label33 = new System.Windows.Forms.Label();
            this.btProgramHotkey10 = new System.Windows.Forms.Button();
            this.tbHotkey10 = new System.Windows.Forms.TextBox();
            this.label34 = new System.Windows.Forms.Label();
            this.btHotkey9 = new System.Windows.Forms.Button();
            this.label35 = new System.Windows.Forms.Label();
            this.btProgramHotkey9 = new System.Windows.Forms.Button();
            this.tbHotkey9 = new System.Windows.Forms.TextBox();
            this.label36 = new System.Windows.Forms.Label();
            this.btClose = new System.Windows.Forms.Button();
            this.picDel3 = new System.Windows.Forms.PictureBox();
            this.picDel4 = new System.Windows.Forms.PictureBox();
            this.picDel5 = new System.Windows.Forms.PictureBox();
            this.picDel6 = new System.Windows.Forms.PictureBox();
            this.picDel7 = new System.Windows.Forms.PictureBox();
            this.picDel8 = new System.Windows.Forms.PictureBox();
            this.picDel9 = new System.Windows.Forms.PictureBox();
            this.picDel10 = new System.Windows.Forms.PictureBox();
            this.picDel11 = new System.Windows.Forms.PictureBox();
            this.picDel12 = new System.Windows.Forms.PictureBox();
            this.picDel13 = new System.Windows.Forms.PictureBox();
            this.picDel14 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picDel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDel6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDel7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDel8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDel9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDel10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDel11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDel12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDel13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDel14)).BeginInit();
            this.SuspendLayout();
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(217, 105);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(54, 19);
            this.label21.TabIndex = 38;
            this.label21.Text = "Action:";
            // 
            // btHotkey5
            // 
            this.btHotkey5.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btHotkey5.Location = new System.Drawing.Point(410, 101);
            this.btHotkey5.Margin = new System.Windows.Forms.Padding(2);
            this.btHotkey5.Name = "btHotkey5";
            this.btHotkey5.Size = new System.Drawing.Size(95, 27);
            this.btHotkey5.TabIndex = 37;
            this.btHotkey5.Text = "Keys";
            this.btHotkey5.UseVisualStyleBackColor = true;
            this.btHotkey5.Click += new System.EventHandler(this.btHotkey5_Click);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(380, 105);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(22, 19);
            this.label22.TabIndex = 36;
            this.label22.Text = "or";
            // 
            // btProgramHotkey5
            // 
            this.btProgramHotkey5.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btProgramHotkey5.Location = new System.Drawing.Point(276, 102);
            this.btProgramHotkey5.Margin = new System.Windows.Forms.Padding(2);
            this.btProgramHotkey5.Name = "btProgramHotkey5";
            this.btProgramHotkey5.Size = new System.Drawing.Size(95, 27);
            this.btProgramHotkey5.TabIndex = 35;
            this.btProgramHotkey5.Text = "Program";
            this.btProgramHotkey5.UseVisualStyleBackColor = true;
            this.btProgramHotkey5.Click += new System.EventHandler(this.btProgramHotkey5_Click);
            // 
            // tbHotkey5
            // 
            this.tbHotkey5.Location = new System.Drawing.Point(87, 102);
            this.tbHotkey5.MaxLength = 10;
            this.tbHotkey5.Name = "tbHotkey5";
            this.tbHotkey5.Size = new System.Drawing.Size(100, 27);
            this.tbHotkey5.TabIndex = 34;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(30, 105);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(51, 19);
            this.label23.TabIndex = 33;
            this.label23.Text = "Name:";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(217, 67);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(54, 19);
            this.label20.TabIndex = 32;
            this.label20.Text = "Action:";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(217, 30);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(54, 19);
            this.label19.TabIndex = 31;
            this.label19.Text = "Action:";
            // 
            // btHotkey4
            // 
            this.btHotkey4.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btHotkey4.Location = new System.Drawing.Point(410, 63);
            this.btHotkey4.Margin = new System.Windows.Forms.Padding(2);
            this.btHotkey4.Name = "btHotkey4";
            this.btHotkey4.Size = new System.Drawing.Size(95, 27);
            this.btHotkey4.TabIndex = 30;
            this.btHotkey4.Text = "Keys";
            this.btHotkey4.UseVisualStyleBackColor = true;
            this.btHotkey4.Click += new System.EventHandler(this.btHotkey4_Click);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(380, 68);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(22, 19);
            this.label16.TabIndex = 29;
            this.label16.Text = "or";
            // 
            // btProgramHotkey4
            // 
            this.btProgramHotkey4.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btProgramHotkey4.Location = new System.Drawing.Point(276, 63);
            this.btProgramHotkey4.Margin = new System.Windows.Forms.Padding(2);
            this.btProgramHotkey4.Name = "btProgramHotkey4";
            this.btProgramHotkey4.Size = new System.Drawing.Size(95, 27);
            this.btProgramHotkey4.TabIndex = 28;
            this.btProgramHotkey4.Text = "Program";
            this.btProgramHotkey4.UseVisualStyleBackColor = true;
            this.btProgramHotkey4.Click += new System.EventHandler(this.btProgramHotkey4_Click);
            // 
            // tbHotkey4
            // 
            this.tbHotkey4.Location = new System.Drawing.Point(87, 64);
            this.tbHotkey4.MaxLength = 10;
            this.tbHotkey4.Name = "tbHotkey4";
            this.tbHotkey4.Size = new System.Drawing.Size(100, 27);
            this.tbHotkey4.TabIndex = 27;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(30, 68);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(51, 19);
            this.label18.TabIndex = 26;
            this.label18.Text = "Name:";
            // 
            // btHotkey3
            // 
            this.btHotkey3.BackColor = System.Drawing.Color.Transparent;
            this.btHotkey3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btHotkey3.Location = new System.Drawing.Point(410, 26);
            this.btHotkey3.Margin = new System.Windows.Forms.Padding(2);
            this.btHotkey3.Name = "btHotkey3";
            this.btHotkey3.Size = new System.Drawing.Size(95, 27);
            this.btHotkey3.TabIndex = 25;
            this.btHotkey3.Text = "Keys";
            this.btHotkey3.UseVisualStyleBackColor = false;
            this.btHotkey3.Click += new System.EventHandler(this.btHotkey3_Click);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(380, 30);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(22, 19);
            this.label15.TabIndex = 24;
            this.label15.Text = "or";
            // 
            // btProgramHotkey3
            // 
            this.btProgramHotkey3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btProgramHotkey3.Location = new System.Drawing.Point(276, 26);
            this.btProgramHotkey3.Margin = new System.Windows.Forms.Padding(2);
            this.btProgramHotkey3.Name = "btProgramHotkey3";
            this.btProgramHotkey3.Size = new System.Drawing.Size(95, 27);
            this.btProgramHotkey3.TabIndex = 23;
            this.btProgramHotkey3.Text = "Program";
            this.btProgramHotkey3.UseVisualStyleBackColor = true;
            this.btProgramHotkey3.Click += new System.EventHandler(this.btProgramHotkey3_Click);
            // 
            // tbHotkey3
            // 
            this.tbHotkey3.Location = new System.Drawing.Point(87, 26);
            this.tbHotkey3.MaxLength = 10;
            this.tbHotkey3.Name = "tbHotkey3";
            this.tbHotkey3.Size = new System.Drawing.Size(100, 27);
            this.tbHotkey3.TabIndex = 22;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(30, 30);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(51, 19);
            this.label6.TabIndex = 21;
            this.label6.Text = "Name:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(217, 219);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(54, 19);
            this.label1.TabIndex = 56;
            this.label1.Text = "Action:";
            // 
            // btHotkey8
            // 
            this.btHotkey8.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btHotkey8.Location = new System.Drawing.Point(410, 215);
            this.btHotkey8.Margin = new System.Windows.Forms.Padding(2);
            this.btHotkey8.Name = "btHotkey8";
            this.btHotkey8.Size = new System.Drawing.Size(95, 27);
            this.btHotkey8.TabIndex = 55;
            this.btHotkey8.Text = "Keys";
            this.btHotkey8.UseVisualStyleBackColor = true;
            this.btHotkey8.Click += new System.EventHandler(this.btHotkey8_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(380, 219);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(22, 19);
            this.label2.TabIndex = 54;
            this.label2.Text = "or";
            // 
            // btProgramHotkey8
            // 
            this.btProgramHotkey8.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btProgramHotkey8.Location = new System.Drawing.Point(276, 215);
            this.btProgramHotkey8.Margin = new System.Windows.Forms.Padding(2);
            this.btProgramHotkey8.Name = "btProgramHotkey8";
            this.btProgramHotkey8.Size = new System.Drawing.Size(95, 27);
            this.btProgramHotkey8.TabIndex = 53;
            this.btProgramHotkey8.Text = "Program";
            this.btProgramHotkey8.UseVisualStyleBackColor = true;
            this.btProgramHotkey8.Click += new System.EventHandler(this.btProgramHotkey8_Click);
            // 
            // tbHotkey8
            // 
            this.tbHotkey8.Location = new System.Drawing.Point(87, 216);
            this.tbHotkey8.MaxLength = 10;
            this.tbHotkey8.Name = "tbHotkey8";
            this.tbHotkey8.Size = new System.Drawing.Size(100, 27);
            this.tbHotkey8.TabIndex = 52;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(30, 219);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(51, 19);
            this.label3.TabIndex = 51;
            this.label3.Text = "Name:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(217, 181);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(54, 19);
            this.label4.TabIndex = 50;
            this.label4.Text = "Action:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(217, 144);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(54, 19);
            this.label5.TabIndex = 49;
            this.label5.Text = "Action:";
            // 
            // btHotkey7
            // 
            this.btHotkey7.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btHotkey7.Location = new System.Drawing.Point(410, 177);
            this.btHotkey7.Margin = new System.Windows.Forms.Padding(2);
            this.btHotkey7.Name = "btHotkey7";
            this.btHotkey7.Size = new System.Drawing.Size(95, 27);
            this.btHotkey7.TabIndex = 48;
            this.btHotkey7.Text = "Keys";
            this.btHotkey7.UseVisualStyleBackColor = true;
            this.btHotkey7.Click += new System.EventHandler(this.btHotkey7_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(380, 182);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(22, 19);
            this.label7.TabIndex = 47;
            this.label7.Text = "or";
            // 
            // btProgramHotkey7
            // 
            this.btProgramHotkey7.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btProgramHotkey7.Location = new System.Drawing.Point(276, 177);
            this.btProgramHotkey7.Margin = new System.Windows.Forms.Padding(2);
            this.btProgramHotkey7.Name = "btProgramHotkey7";
            this.btProgramHotkey7.Size = new System.Drawing.Size(95, 27);
            this.btProgramHotkey7.TabIndex = 46;
            this.btProgramHotkey7.Text = "Program";
            this.btProgramHotkey7.UseVisualStyleBackColor = true;
            this.btProgramHotkey7.Click += new System.EventHandler(this.btProgramHotkey7_Click);
            // 
            // tbHotkey7
            // 
            this.tbHotkey7.Location = new System.Drawing.Point(87, 178);
            this.tbHotkey7.MaxLength = 10;
            this.tbHotkey7.Name = "tbHotkey7";
            this.tbHotkey7.Size = new System.Drawing.Size(100, 27);
            this.tbHotkey7.TabIndex = 45;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(30, 182);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(51, 19);
            this.label8.TabIndex = 44;
            this.label8.Text = "Name:";
            // 
            // btHotkey6
            // 
            this.btHotkey6.BackColor = System.Drawing.Color.Transparent;
            this.btHotkey6.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btHotkey6.Location = new System.Drawing.Point(410, 140);
            this.btHotkey6.Margin = new System.Windows.Forms.Padding(2);
            this.btHotkey6.Name = "btHotkey6";
            this.btHotkey6.Size = new System.Drawing.Size(95, 27);
            this.btHotkey6.TabIndex = 43;
            this.btHotkey6.Text = "Keys";
            this.btHotkey6.UseVisualStyleBackColor = false;
            this.btHotkey6.Click += new System.EventHandler(this.btHotkey6_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(380, 144);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(22, 19);
            this.label9.TabIndex = 42;
            this.label9.Text = "or";
            // 
            // btProgramHotkey6
            // 
            this.btProgramHotkey6.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btProgramHotkey6.Location = new System.Drawing.Point(276, 140);
            this.btProgramHotkey6.Margin = new System.Windows.Forms.Padding(2);
            this.btProgramHotkey6.Name = "btProgramHotkey6";
            this.btProgramHotkey6.Size = new System.Drawing.Size(95, 27);
            this.btProgramHotkey6.TabIndex = 41;
            this.btProgramHotkey6.Text = "Program";
            this.btProgramHotkey6.UseVisualStyleBackColor = true;
            this.btProgramHotkey6.Click += new System.EventHandler(this.btProgramHotkey6_Click);
            // 
            // tbHotkey6
            // 
            this.tbHotkey6.Location = new System.Drawing.Point(87, 140);
            this.tbHotkey6.MaxLength = 10;
            this.tbHotkey6.Name = "tbHotkey6";
            this.tbHotkey6.Size = new System.Drawing.Size(100, 27);
            this.tbHotkey6.TabIndex = 40;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(30, 144);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(51, 19);
            this.label10.TabIndex = 39;
            this.label10.Text = "Name:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(217, 447);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(54, 19);
            this.label11.TabIndex = 92;
            this.label11.Text = "Action:";
            // 
            // btHotkey14
            // 
            this.btHotkey14.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btHotkey14.Location = new System.Drawing.Point(410, 443);
            this.btHotkey14.Margin = new System.Windows.Forms.Padding(2);
            this.btHotkey14.Name = "btHotkey14";
            this.btHotkey14.Size = new System.Drawing.Size(95, 27);
            this.btHotkey14.TabIndex = 91;
            this.btHotkey14.Text = "Keys";
            this.btHotkey14.UseVisualStyleBackColor = true;
            this.btHotkey14.Click += new System.EventHandler(this.btHotkey14_Click);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(380, 447);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(22, 19);
            this.label12.TabIndex = 90;
            this.label12.Text = "or";
            // 
            // btProgramHotkey14
            // 
            this.btProgramHotkey14.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btProgramHotkey14.Location = new System.Drawing.Point(276, 443);
            this.btProgramHotkey14.Margin = new System.Windows.Forms.Padding(2);
            this.btProgramHotkey14.Name = "btProgramHotkey14";
            this.btProgramHotkey14.Size = new System.Drawing.Size(95, 27);
            this.btProgramHotkey14.TabIndex = 89;
            this.btProgramHotkey14.Text = "Program";
            this.btProgramHotkey14.UseVisualStyleBackColor = true;
            this.btProgramHotkey14.Click += new System.EventHandler(this.btProgramHotkey14_Click);
            // 
            // tbHotkey14
            // 
            this.tbHotkey14.Location = new System.Drawing.Point(87, 444);
            this.tbHotkey14.MaxLength = 10;
            this.tbHotkey14.Name = "tbHotkey14";
            this.tbHotkey14.Size = new System.Drawing.Size(100, 27);
            this.tbHotkey14.TabIndex = 88;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(30, 447);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(51, 19);
            this.label13.TabIndex = 87;
            this.label13.Text = "Name:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(217, 409);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(54, 19);
            this.label14.TabIndex = 86;
            this.label14.Text = "Action:";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(217, 372);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(54, 19);
            this.label17.TabIndex = 85;
            this.label17.Text = "Action:";
            // 
            // btHotkey13
            // 
            this.btHotkey13.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btHotkey13.Location = new System.Drawing.Point(410, 405);
            this.btHotkey13.Margin = new System.Windows.Forms.Padding(2);
            this.btHotkey13.Name = "btHotkey13";
            this.btHotkey13.Size = new System.Drawing.Size(95, 27);
            this.btHotkey13.TabIndex = 84;
            this.btHotkey13.Text = "Keys";
            this.btHotkey13.UseVisualStyleBackColor = true;
            this.btHotkey13.Click += new System.EventHandler(this.btHotkey13_Click);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(380, 410);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(22, 19);
            this.label24.TabIndex = 83;
            this.label24.Text = "or";
            // 
            // btProgramHotkey13
            // 
            this.btProgramHotkey13.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btProgramHotkey13.Location = new System.Drawing.Point(276, 405);
            this.btProgramHotkey13.Margin = new System.Windows.Forms.Padding(2);
            this.btProgramHotkey13.Name = "btProgramHotkey13";
            this.btProgramHotkey13.Size = new System.Drawing.Size(95, 27);
            this.btProgramHotkey13.TabIndex = 82;
            this.btProgramHotkey13.Text = "Program";
            this.btProgramHotkey13.UseVisualStyleBackColor = true;
            this.btProgramHotkey13.Click += new System.EventHandler(this.btProgramHotkey13_Click);
            // 
            // tbHotkey13
            // 
            this.tbHotkey13.Location = new System.Drawing.Point(87, 406);
            this.tbHotkey13.MaxLength = 10;
            this.tbHotkey13.Name = "tbHotkey13";
            this.tbHotkey13.Size = new System.Drawing.Size(100, 27);
            this.tbHotkey13.TabIndex = 81;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(30, 410);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(51, 19);
            this.label25.TabIndex = 80;
            this.label25.Text = "Name:";
            // 
            // btHotkey12
            // 
            this.btHotkey12.BackColor = System.Drawing.Color.Transparent;
            this.btHotkey12.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btHotkey12.Location = new System.Drawing.Point(410, 368);
            this.btHotkey12.Margin = new System.Windows.Forms.Padding(2);
            this.btHotkey12.Name = "btHotkey12";
            this.btHotkey12.Size = new System.Drawing.Size(95, 27);
            this.btHotkey12.TabIndex = 79;
            this.btHotkey12.Text = "Keys";
            this.btHotkey12.UseVisualStyleBackColor = false;
            this.btHotkey12.Click += new System.EventHandler(this.btHotkey12_Click);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(380, 372);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(22, 19);
            this.label26.TabIndex = 78;
            this.label26.Text = "or";
            // 
            // btProgramHotkey12
            // 
            this.btProgramHotkey12.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btProgramHotkey12.Location = new System.Drawing.Point(276, 368);
            this.btProgramHotkey12.Margin = new System.Windows.Forms.Padding(2);
            this.btProgramHotkey12.Name = "btProgramHotkey12";
            this.btProgramHotkey12.Size = new System.Drawing.Size(95, 27);
            this.btProgramHotkey12.TabIndex = 77;
            this.btProgramHotkey12.Text = "Program";
            this.btProgramHotkey12.UseVisualStyleBackColor = true;
            this.btProgramHotkey12.Click += new System.EventHandler(this.btProgramHotkey12_Click);
            // 
            // tbHotkey12
            // 
            this.tbHotkey12.Location = new System.Drawing.Point(87, 368);
            this.tbHotkey12.MaxLength = 10;
            this.tbHotkey12.Name = "tbHotkey12";
            this.tbHotkey12.Size = new System.Drawing.Size(100, 27);
            this.tbHotkey12.TabIndex = 76;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(30, 372);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(51, 19);
            this.label27.TabIndex = 75;
            this.label27.Text = "Name:";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(217, 333);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(54, 19);
            this.label28.TabIndex = 74;
            this.label28.Text = "Action:";
            // 
            // btHotkey11
            // 
            this.btHotkey11.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btHotkey11.Location = new System.Drawing.Point(410, 329);
            this.btHotkey11.Margin = new System.Windows.Forms.Padding(2);
            this.btHotkey11.Name = "btHotkey11";
            this.btHotkey11.Size = new System.Drawing.Size(95, 27);
            this.btHotkey11.TabIndex = 73;
            this.btHotkey11.Text = "Keys";
            this.btHotkey11.UseVisualStyleBackColor = true;
            this.btHotkey11.Click += new System.EventHandler(this.btHotkey11_Click);
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(380, 333);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(22, 19);
            this.label29.TabIndex = 72;
            this.label29.Text = "or";
            // 
            // btProgramHotkey11
            // 
            this.btProgramHotkey11.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btProgramHotkey11.Location = new System.Drawing.Point(276, 330);
            this.btProgramHotkey11.Margin = new System.Windows.Forms.Padding(2);
            this.btProgramHotkey11.Name = "btProgramHotkey11";
            this.btProgramHotkey11.Size = new System.Drawing.Size(95, 27);
            this.btProgramHotkey11.TabIndex = 71;
            this.btProgramHotkey11.Text = "Program";
            this.btProgramHotkey11.UseVisualStyleBackColor = true;
            this.btProgramHotkey11.Click += new System.EventHandler(this.btProgramHotkey11_Click);
            // 
            // tbHotkey11
            // 
            this.tbHotkey11.Location = new System.Drawing.Point(87, 330);
            this.tbHotkey11.MaxLength = 10;
            this.tbHotkey11.Name = "tbHotkey11";
            this.tbHotkey11.Size = new System.Drawing.Size(100, 27);
            this.tbHotkey11.TabIndex = 70;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(30, 333);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(51, 19);
            this.label30.TabIndex = 69;
            this.label30.Text = "Name:";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(217, 295);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(54, 19);
            this.label31.TabIndex = 68;
            this.label31.Text = "Action:";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(217, 258);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(54, 19);
            this.label32.TabIndex = 67;
            this.label32.Text = "Action:";
            // 
            // btHotkey10
            // 
            this.btHotkey10.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btHotkey10.Location = new System.Drawing.Point(410, 291);
            this.btHotkey10.Margin = new System.Windows.Forms.Padding(2);
            this.btHotkey10.Name = "btHotkey10";
            this.btHotkey10.Size = new System.Drawing.Size(95, 27);
            this.btHotkey10.TabIndex = 66;
            this.btHotkey10.Text = "Keys";
            this.btHotkey10.UseVisualStyleBackColor = true;
            this.btHotkey10.Click += new System.EventHandler(this.btHotkey10_Click);
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(380, 296);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(22, 19);
            this.label33.TabIndex = 65;
            this.label33.Text = "or";
            // 
            // btProgramHotkey10
            // 
            this.btProgramHotkey10.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btProgramHotkey10.Location = new System.Drawing.Point(276, 291);
            this.btProgramHotkey10.Margin = new System.Windows.Forms.Padding(2);
            this.btProgramHotkey10.Name = "btProgramHotkey10";
            this.btProgramHotkey10.Size = new System.Drawing.Size(95, 27);
            this.btProgramHotkey10.TabIndex = 64;
            this.btProgramHotkey10.Text = "Program";
            this.btProgramHotkey10.UseVisualStyleBackColor = true;
            this.btProgramHotkey10.Click += new System.EventHandler(this.btProgramHotkey10_Click);
            // 
            // tbHotkey10
            // 
            this.tbHotkey10.Location = new System.Drawing.Point(87, 292);
            this.tbHotkey10.MaxLength = 10;
            this.tbHotkey10.Name = "tbHotkey10";
            this.tbHotkey10.Size = new System.Drawing.Size(100, 27);
            this.tbHotkey10.TabIndex = 63;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(30, 296);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(51, 19);
            this.label34.TabIndex = 62;
            this.label34.Text = "Name:";
            // 
            // btHotkey9
            // 
            this.btHotkey9.BackColor = System.Drawing.Color.Transparent;
            this.btHotkey9.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btHotkey9.Location = new System.Drawing.Point(410, 254);
            this.btHotkey9.Margin = new System.Windows.Forms.Padding(2);
            this.btHotkey9.Name = "btHotkey9";
            this.btHotkey9.Size = new System.Drawing.Size(95, 27);
            this.btHotkey9.TabIndex = 61;
            this.btHotkey9.Text = "Keys";
            this.btHotkey9.UseVisualStyleBackColor = false;
            this.btHotkey9.Click += new System.EventHandler(this.btHotkey9_Click);
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(380, 258);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(22, 19);
            this.label35.TabIndex = 60;
            this.label35.Text = "or";
            // 
            // btProgramHotkey9
            // 
            this.btProgramHotkey9.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btProgramHotkey9.Location = new System.Drawing.Point(276, 254);
            this.btProgramHotkey9.Margin = new System.Windows.Forms.Padding(2);
            this.btProgramHotkey9.Name = "btProgramHotkey9";
            this.btProgramHotkey9.Size = new System.Drawing.Size(95, 27);
            this.btProgramHotkey9.TabIndex = 59;
            this.btProgramHotkey9.Text = "Program";
            this.btProgramHotkey9.UseVisualStyleBackColor = true;
            this.btProgramHotkey9.Click += new System.EventHandler(this.btProgramHotkey9_Click);
            // 
            // tbHotkey9
            // 
            this.tbHotkey9.Location = new System.Drawing.Point(87, 254);
            this.tbHotkey9.MaxLength = 10;
            this.tbHotkey9.Name = "tbHotkey9";
            this.tbHotkey9.Size = new System.Drawing.Size(100, 27);
            this.tbHotkey9.TabIndex = 58;
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(30, 258);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(51, 19);
            this.label36.TabIndex = 57;
            this.label36.Text = "Name:";
            // 
            // btClose
            // 
            this.btClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btClose.Location = new System.Drawing.Point(202, 480);
            this.btClose.Margin = new System.Windows.Forms.Padding(2);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(95, 27);
            this.btClose.TabIndex = 93;
            this.btClose.Text = "Close";
            this.btClose.UseVisualStyleBackColor = true;
            this.btClose.Click += new System.EventHandler(this.btClose_Click);
            // 
            // picDel3
            // 
            this.picDel3.Image = ((System.Drawing.Image)(resources.GetObject("picDel3.Image")));
            this.picDel3.Location = new System.Drawing.Point(518, 26);
            this.picDel3.Name = "picDel3";
            this.picDel3.Size = new System.Drawing.Size(28, 27);
            this.picDel3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picDel3.TabIndex = 94;
            this.picDel3.TabStop = false;
            this.picDel3.Click += new System.EventHandler(this.picDel3_Click);
            // 
            // picDel4
            // 
            this.picDel4.Image = ((System.Drawing.Image)(resources.GetObject("picDel4.Image")));
            this.picDel4.Location = new System.Drawing.Point(518, 63);
            this.picDel4.Name = "picDel4";
            this.picDel4.Size = new System.Drawing.Size(28, 27);
            this.picDel4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picDel4.TabIndex = 95;
            this.picDel4.TabStop = false;
            this.picDel4.Click += new System.EventHandler(this.picDel4_Click);
            // 
            // picDel5
            // 
            this.picDel5.Image = ((System.Drawing.Image)(resources.GetObject("picDel5.Image")));
            this.picDel5.Location = new System.Drawing.Point(518, 102);
            this.picDel5.Name = "picDel5";
            this.picDel5.Size = new System.Drawing.Size(28, 27);
            this.picDel5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picDel5.TabIndex = 96;
            this.picDel5.TabStop = false;
            this.picDel5.Click += new System.EventHandler(this.picDel5_Click);
            // 
            // picDel6
            // 
            this.picDel6.Image = ((System.Drawing.Image)(resources.GetObject("picDel6.Image")));
            this.picDel6.Location = new System.Drawing.Point(518, 140);
            this.picDel6.Name = "picDel6";
            this.picDel6.Size = new System.Drawing.Size(28, 27);
            this.picDel6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picDel6.TabIndex = 97;
            this.picDel6.TabStop = false;
            this.picDel6.Click += new System.EventHandler(this.picDel6_Click);
            // 
            // picDel7
            // 
            this.picDel7.Image = ((System.Drawing.Image)(resources.GetObject("picDel7.Image")));
            this.picDel7.Location = new System.Drawing.Point(518, 178);
            this.picDel7.Name = "picDel7";
            this.picDel7.Size = new System.Drawing.Size(28, 27);
            this.picDel7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picDel7.TabIndex = 98;
            this.picDel7.TabStop = false;
            this.picDel7.Click += new System.EventHandler(this.picDel7_Click);
            // 
            // picDel8
            // 
            this.picDel8.Image = ((System.Drawing.Image)(resources.GetObject("picDel8.Image")));
            this.picDel8.Location = new System.Drawing.Point(518, 215);
            this.picDel8.Name = "picDel8";
            this.picDel8.Size = new System.Drawing.Size(28, 27);
            this.picDel8.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picDel8.TabIndex = 99;
            this.picDel8.TabStop = false;
            this.picDel8.Click += new System.EventHandler(this.picDel8_Click);
            // 
            // picDel9
            // 
            this.picDel9.Image = ((System.Drawing.Image)(resources.GetObject("picDel9.Image")));
            this.picDel9.Location = new System.Drawing.Point(518, 254);
            this.picDel9.Name = "picDel9";
            this.picDel9.Size = new System.Drawing.Size(28, 27);
            this.picDel9.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picDel9.TabIndex = 100;
            this.picDel9.TabStop = false;
            this.picDel9.Click += new System.EventHandler(this.picDel9_Click);
            // 
            // picDel10
            // 
            this.picDel10.Image = ((System.Drawing.Image)(resources.GetObject("picDel10.Image")));
            this.picDel10.Location = new System.Drawing.Point(518, 291);
            this.picDel10.Name = "picDel10";
            this.picDel10.Size = new System.Drawing.Size(28, 27);
            this.picDel10.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picDel10.TabIndex = 101;
            this.picDel10.TabStop = false;
            this.picDel10.Click += new System.EventHandler(this.picDel10_Click);
            // 
            // picDel11
            // 
            this.picDel11.Image = ((System.Drawing.Image)(resources.GetObject("picDel11.Image")));
            this.picDel11.Location = new System.Drawing.Point(518, 330);
            this.picDel11.Name = "picDel11";
            this.picDel11.Size = new System.Drawing.Size(28, 27);
            this.picDel11.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picDel11.TabIndex = 102;
            this.picDel11.TabStop = false;
            this.picDel11.Click += new System.EventHandler(this.picDel11_Click);
            // 
            // picDel12
            // 
            this.picDel12.Image = ((System.Drawing.Image)(resources.GetObject("picDel12.Image")));
            this.picDel12.Location = new System.Drawing.Point(518, 368);
            this.picDel12.Name = "picDel12";
            this.picDel12.Size = new System.Drawing.Size(28, 27);
            this.picDel12.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picDel12.TabIndex = 103;
            this.picDel12.TabStop = false;
            this.picDel12.Click += new System.EventHandler(this.picDel12_Click);
            // 
            // picDel13
            // 
            this.picDel13.Image = ((System.Drawing.Image)(resources.GetObject("picDel13.Image")));
            this.picDel13.Location = new System.Drawing.Point(518, 406);
            this.picDel13.Name = "picDel13";
            this.picDel13.Size = new System.Drawing.Size(28, 27);
            this.picDel13.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picDel13.TabIndex = 104;
            this.picDel13.TabStop = false;
            this.picDel13.Click += new System.EventHandler(this.picDel13_Click);
            // 
            // picDel14
            // 
            this.picDel14.Image = ((System.Drawing.Image)(resources.GetObject("picDel14.Image")));
            this.picDel14.Location = new System.Drawing.Point(518, 444);
            this.picDel14.Name = "picDel14";
            this.picDel14.Size = new System.Drawing.Size(28, 27);
            this.picDel14.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picDel14.TabIndex = 105;
            this.picDel14.TabStop = false;
            this.picDel14.Click += new System.EventHandler(this.picDel14_Click);
            // 
            // HotkeysForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(558, 517);
            this.Controls.Add(this.picDel14);
            this.Controls.Add(this.picDel13);
            this.Controls.Add(this.picDel12);
            this.Controls.Add(this.picDel11);
            this.Controls.Add(this.picDel10);
            this.Controls.Add(this.picDel9);
            this.Controls.Add(this.picDel8);
            this.Controls.Add(this.picDel7);
            this.Controls.Add(this.picDel6);
            this.Controls.Add(this.picDel5);
            this.Controls.Add(this.picDel4);
            this.Controls.Add(this.picDel3);
            this.Controls.Add(this.btClose);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.btHotkey14);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.btProgramHotkey14);
            this.Controls.Add(this.tbHotkey14);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.btHotkey13);
            this.Controls.Add(this.label24);
            this.Controls.Add(this.btProgramHotkey13);
            this.Controls.Add(this.tbHotkey13);
            this.Controls.Add(this.label25);
            this.Controls.Add(this.btHotkey12);
            this.Controls.Add(this.label26);
            this.Controls.Add(this.btProgramHotkey12);
            this.Controls.Add(this.tbHotkey12);
            this.Controls.Add(this.label27);
            this.Controls.Add(this.label28);
            this.Controls.Add(this.btHotkey11);
            this.Controls.Add(this.label29);
            this.Controls.Add(this.btProgramHotkey11);
            this.Controls.Add(this.tbHotkey11);
            this.Controls.Add(this.label30);
            this.Controls.Add(this.label31);
            this.Controls.Add(this.label32);
            this.Controls.Add(this.btHotkey10);
            this.Controls.Add(this.label33);
            this.Controls.Add(this.btProgramHotkey10);
            this.Controls.Add(this.tbHotkey10);
            this.Controls.Add(this.label34);
            this.Controls.Add(this.btHotkey9);
            this.Controls.Add(this.label35);
            this.Controls.Add(this.btProgramHotkey9);
            this.Controls.Add(this.tbHotkey9);
            this.Controls.Add(this.label36);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btHotkey8);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btProgramHotkey8);
            this.Controls.Add(this.tbHotkey8);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.btHotkey7);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.btProgramHotkey7);
            this.Controls.Add(this.tbHotkey7);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.btHotkey6);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.btProgramHotkey6);
            this.Controls.Add(this.tbHotkey6);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.btHotkey5);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.btProgramHotkey5);
            this.Controls.Add(this.tbHotkey5);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.btHotkey4);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.btProgramHotkey4);
            this.Controls.Add(this.tbHotkey4);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.btHotkey3);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.btProgramHotkey3);
            this.Controls.Add(this.tbHotkey3);
            this.Controls.Add(this.label6);
            this.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HotkeysForm";
            this.Text = "More Controls";
            ((System.ComponentModel.ISupportInitialize)(this.picDel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDel6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDel7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDel8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDel9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDel10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDel11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDel12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDel13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDel14)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Button btHotkey5;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Button btProgramHotkey5;
        private System.Windows.Forms.TextBox tbHotkey5;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Button btHotkey4;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button btProgramHotkey4;
        private System.Windows.Forms.TextBox tbHotkey4;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Button btHotkey3;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Button btProgramHotkey3;
        private System.Windows.Forms.TextBox tbHotkey3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btHotkey8;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btProgramHotkey8;
        private System.Windows.Forms.TextBox tbHotkey8;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btHotkey7;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btProgramHotkey7;
        private System.Windows.Forms.TextBox tbHotkey7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btHotkey6;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btProgramHotkey6;
        private System.Windows.Forms.TextBox tbHotkey6;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button btHotkey14;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button btProgramHotkey14;
        private System.Windows.Forms.TextBox tbHotkey14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Button btHotkey13;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Button btProgramHotkey13;
        private System.Windows.Forms.TextBox tbHotkey13;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Button btHotkey12;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Button btProgramHotkey12;
        private System.Windows.Forms.TextBox tbHotkey12;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Button btHotkey11;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Button btProgramHotkey11;
        private System.Windows.Forms.TextBox tbHotkey11;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Button btHotkey10;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Button btProgramHotkey10;
        private System.Windows.Forms.TextBox tbHotkey10;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Button btHotkey9;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Button btProgramHotkey9;
        private System.Windows.Forms.TextBox tbHotkey9;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Button btClose;
        private System.Windows.Forms.PictureBox picDel3;
        private System.Windows.Forms.PictureBox picDel4;
        private System.Windows.Forms.PictureBox picDel5;
        private System.Windows.Forms.PictureBox picDel6;
        private System.Windows.Forms.PictureBox picDel7;
        private System.Windows.Forms.PictureBox picDel8;
        private System.Windows.Forms.PictureBox picDel9;
        private System.Windows.Forms.PictureBox picDel10;
        private System.Windows.Forms.PictureBox picDel11;
        private System.Windows.Forms.PictureBox picDel12;
        private System.Windows.Forms.PictureBox picDel13;
        private System.Windows.Forms.PictureBox picDel14;
        private System.Windows.Forms.TextBox[] tbHotkeys = new System.Windows.Forms.TextBox[12];
        private System.Windows.Forms.Button[] btHotkeys = new System.Windows.Forms.Button[12];
        private System.Windows.Forms.Button[] btProgramHotkeys = new System.Windows.Forms.Button[12];
    }
}
