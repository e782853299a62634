using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TeldaVik
{
    /// <summary>
    /// Dialog in which the user presses a key combination for a custom remote button. Value gives
    /// it back in the SendKeys syntax that KeyboardHandler.KeyPressed plays; it stays empty when
    /// the dialog is cancelled.
    /// </summary>
    public class KeysCombinationForm : Form
    {
        /// <summary>Keys that SendKeys writes by name; a space is stored as {SPACE}.</summary>
        private static readonly Dictionary<Keys, string> NamedKeys = new Dictionary<Keys, string>
        {
            { Keys.Back, "{BACKSPACE}" }, { Keys.Cancel, "{BREAK}" }, { Keys.CapsLock, "{CAPSLOCK}" },
            { Keys.Delete, "{DELETE}" }, { Keys.Down, "{DOWN}" }, { Keys.End, "{END}" }, { Keys.Enter, "{ENTER}" },
            { Keys.Escape, "{ESC}" }, { Keys.Help, "{HELP}" }, { Keys.Home, "{HOME}" }, { Keys.Insert, "{INSERT}" },
            { Keys.Left, "{LEFT}" }, { Keys.NumLock, "{NUMLOCK}" }, { Keys.PageDown, "{PGDN}" }, { Keys.PageUp, "{PGUP}" },
            { Keys.PrintScreen, "{PRTSC}" }, { Keys.Right, "{RIGHT}" }, { Keys.Scroll, "{SCROLLLOCK}" }, { Keys.Tab, "{TAB}" },
            { Keys.Up, "{UP}" }, { Keys.Add, "{ADD}" }, { Keys.Subtract, "{SUBTRACT}" }, { Keys.Multiply, "{MULTIPLY}" },
            { Keys.Divide, "{DIVIDE}" }, { Keys.Space, "{SPACE}" },
        };

        public string Value { get; private set; }

        private Label lbHelp;
        private TextBox tbKeys;
        private Button btOK;
        private Button btCancel;

        public KeysCombinationForm(string current)
        {
            InitializeComponent();
            tbKeys.Text = current;
            Value = "";
        }

        /// <summary>
        /// The SendKeys text of one key press: ^ for CTRL, % for ALT and + for SHIFT before the key;
        /// null while only modifiers are down or for a key that SendKeys cannot write.
        /// </summary>
        public static string ToSendKeys(Keys keyData)
        {
            Keys key = keyData & Keys.KeyCode;
            string text;
            if (key >= Keys.A && key <= Keys.Z)
            {
                text = ((char)('a' + (key - Keys.A))).ToString();
            }
            else if (key >= Keys.D0 && key <= Keys.D9)
            {
                text = ((char)('0' + (key - Keys.D0))).ToString();
            }
            else if (key >= Keys.NumPad0 && key <= Keys.NumPad9)
            {
                text = ((char)('0' + (key - Keys.NumPad0))).ToString();
            }
            else if (key >= Keys.F1 && key <= Keys.F16)
            {
                text = "{F" + (key - Keys.F1 + 1) + "}";
            }
            else if (!NamedKeys.TryGetValue(key, out text))
            {
                return null;
            }

            string modifiers = "";
            if ((keyData & Keys.Control) == Keys.Control)
            {
                modifiers += "^";
            }
            if ((keyData & Keys.Alt) == Keys.Alt)
            {
                modifiers += "%";
            }
            if ((keyData & Keys.Shift) == Keys.Shift)
            {
                modifiers += "+";
            }
            return modifiers + text;
        }

        private void tbKeys_KeyDown(object sender, KeyEventArgs e)
        {
            string keys = ToSendKeys(e.KeyData);
            if (keys != null)
            {
                tbKeys.Text = keys;
            }
            e.SuppressKeyPress = true;
            e.Handled = true;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            Value = tbKeys.Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            Value = "";
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            this.lbHelp = new Label();
            this.tbKeys = new TextBox();
            this.btOK = new Button();
            this.btCancel = new Button();
            this.SuspendLayout();
            // 
            // lbHelp
            // 
            this.lbHelp.Location = new Point(12, 9);
            this.lbHelp.Name = "lbHelp";
            this.lbHelp.Size = new Size(360, 44);
            this.lbHelp.Text = "Press the key combination that the button sends, e.g. CTRL+R.";
            // 
            // tbKeys
            // 
            this.tbKeys.Location = new Point(16, 60);
            this.tbKeys.Name = "tbKeys";
            this.tbKeys.ReadOnly = true;
            this.tbKeys.ShortcutsEnabled = false;
            this.tbKeys.Size = new Size(352, 27);
            this.tbKeys.KeyDown += new KeyEventHandler(this.tbKeys_KeyDown);
            // 
            // btOK
            // 
            this.btOK.Location = new Point(186, 100);
            this.btOK.Name = "btOK";
            this.btOK.Size = new Size(88, 32);
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.Location = new Point(280, 100);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(88, 32);
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new EventHandler(this.btCancel_Click);
            // 
            // KeysCombinationForm
            // 
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.ClientSize = new Size(384, 144);
            this.Controls.Add(this.lbHelp);
            this.Controls.Add(this.tbKeys);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancel);
            this.Font = new Font("Calibri", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "KeysCombinationForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Key Combination";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
