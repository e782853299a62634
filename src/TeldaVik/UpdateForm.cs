using System;
using System.Drawing;
using System.Windows.Forms;

namespace TeldaVik
{
    /// <summary>
    /// Shown when a phone with a newer major version connects: the PC server is older than the
    /// phone app. Update runs the update; Close leaves it.
    /// </summary>
    public class UpdateForm : Form
    {
        private Label lbMessage;
        private Button btUpdate;
        private Button btClose;

        public UpdateForm()
        {
            InitializeComponent();
        }

        private void btUpdate_Click(object sender, EventArgs e)
        {
            MainForm.LaunchUpdate();
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.lbMessage = new Label();
            this.btUpdate = new Button();
            this.btClose = new Button();
            this.SuspendLayout();
            // 
            // lbMessage
            // 
            this.lbMessage.Location = new Point(12, 9);
            this.lbMessage.Name = "lbMessage";
            this.lbMessage.Size = new Size(400, 66);
            this.lbMessage.Text = "PC Remote Server on this PC is older than the PC Remote app on your phone. Update the server to connect.";
            // 
            // btUpdate
            // 
            this.btUpdate.Location = new Point(224, 84);
            this.btUpdate.Name = "btUpdate";
            this.btUpdate.Size = new Size(88, 32);
            this.btUpdate.Text = "Update";
            this.btUpdate.UseVisualStyleBackColor = true;
            this.btUpdate.Click += new EventHandler(this.btUpdate_Click);
            // 
            // btClose
            // 
            this.btClose.Location = new Point(318, 84);
            this.btClose.Name = "btClose";
            this.btClose.Size = new Size(88, 32);
            this.btClose.Text = "Close";
            this.btClose.UseVisualStyleBackColor = true;
            this.btClose.Click += new EventHandler(this.btClose_Click);
            // 
            // UpdateForm
            // 
            this.AcceptButton = this.btUpdate;
            this.CancelButton = this.btClose;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.ClientSize = new Size(424, 128);
            this.Controls.Add(this.lbMessage);
            this.Controls.Add(this.btUpdate);
            this.Controls.Add(this.btClose);
            this.Font = new Font("Calibri", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "PC Remote Server Update";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
