/*
 * Runs a dialog for editing hotkey slots 3 through 14. Each slot is one row with a name box, a
 * Program button, a Keys button and a delete picture. The constructor collects the designer's
 * numbered controls into three parallel arrays indexed by slot id minus 3, then asks HotkeyHandler
 * to fill each row. The Keys and Program handlers pass the slot id and that row's three controls
 * to HotkeyHandler. The delete handlers clear the row's name box and tell HotkeyHandler to drop
 * the slot.
 */
using System;
using System.Windows.Forms;

namespace TeldaVik
{
    public partial class HotkeysForm : Form
    {
        public HotkeysForm()
        {
            // This must run before the arrays are filled, because it creates the controls the
            // arrays store; filling them earlier would store nulls.
            InitializeComponent();

            // Accept/Cancel keys
            this.AcceptButton = this.btClose;
            // Using the same button for both means Enter and Escape each trigger btClose, and its
            // Cancel DialogResult closes the dialog.
            this.CancelButton = this.btClose;

            // Fill essential arrays
            tbHotkeys[0] = tbHotkey3;
            // Slot 3 goes to index 0 and slot 14 to index 11, so each of the 12 array entries is
            // filled and every later lookup can subtract 3 from the slot id.
            btHotkeys[0] = btHotkey3;
            btProgramHotkeys[0] = btProgramHotkey3;

            tbHotkeys[1] = tbHotkey4;
            btHotkeys[1] = btHotkey4;
            btProgramHotkeys[1] = btProgramHotkey4;

            tbHotkeys[2] = tbHotkey5;
            btHotkeys[2] = btHotkey5;
            btProgramHotkeys[2] = btProgramHotkey5;

            tbHotkeys[3] = tbHotkey6;
            btHotkeys[3] = btHotkey6;
            btProgramHotkeys[3] = btProgramHotkey6;

            tbHotkeys[4] = tbHotkey7;
            btHotkeys[4] = btHotkey7;
            btProgramHotkeys[4] = btProgramHotkey7;

            tbHotkeys[5] = tbHotkey8;
            btHotkeys[5] = btHotkey8;
            btProgramHotkeys[5] = btProgramHotkey8;

            tbHotkeys[6] = tbHotkey9;
            btHotkeys[6] = btHotkey9;
            btProgramHotkeys[6] = btProgramHotkey9;

            tbHotkeys[7] = tbHotkey10;
            btHotkeys[7] = btHotkey10;
            btProgramHotkeys[7] = btProgramHotkey10;

            tbHotkeys[8] = tbHotkey11;
            btHotkeys[8] = btHotkey11;
            btProgramHotkeys[8] = btProgramHotkey11;

            tbHotkeys[9] = tbHotkey12;
            btHotkeys[9] = btHotkey12;
            btProgramHotkeys[9] = btProgramHotkey12;

            tbHotkeys[10] = tbHotkey13;
            btHotkeys[10] = btHotkey13;
            btProgramHotkeys[10] = btProgramHotkey13;

            tbHotkeys[11] = tbHotkey14;
            btHotkeys[11] = btHotkey14;
            btProgramHotkeys[11] = btProgramHotkey14;

            // Initialize menu contents
            for (int i = 3; i < 15; i++)
            {
                // The loop covers slots 3 to 14. For example, i = 7 reads index 4 and hands
                // HotkeyHandler the tbHotkey7, btHotkey7 and btProgramHotkey7 controls.
                HotkeyHandler.InitializeHotkey(i, tbHotkeys[i - 3], btHotkeys[i - 3], btProgramHotkeys[i - 3]);
            }
        }

        private void btHotkeyClick(int id)
        {
            // The designer gives every row button DialogResult.Cancel. WinForms copies that value
            // to the form before raising Click, which would close a modal dialog. Resetting it to
            // None here keeps the dialog open.
            DialogResult = DialogResult.None;
            // The id must lie in 3..14; any other value indexes outside the 12-element arrays and
            // throws IndexOutOfRangeException.
            HotkeyHandler.HotkeyClicked(id, tbHotkeys[id - 3], btHotkeys[id - 3], btProgramHotkeys[id - 3]);
        }

        private void btProgramHotkeyClick(int id)
        {
            DialogResult = DialogResult.None;
            // Same pattern as the Keys path, but routed to HotkeyHandler.ProgramHotkeyClicked with
            // that row's controls.
            HotkeyHandler.ProgramHotkeyClicked(id, tbHotkeys[id - 3], btHotkeys[id - 3], btProgramHotkeys[id - 3]);
        }

        private void btProgramHotkey3_Click(object sender, EventArgs e)
        {
            // Each handler hard-codes the slot number that matches its control's name suffix, so
            // renumbering a row means changing both the designer wiring and this constant.
            btProgramHotkeyClick(3);
        }

        private void btHotkey3_Click(object sender, EventArgs e)
        {
            btHotkeyClick(3);
        }

        private void btProgramHotkey4_Click(object sender, EventArgs e)
        {
            btProgramHotkeyClick(4);
        }

        private void btHotkey4_Click(object sender, EventArgs e)
        {
            btHotkeyClick(4);
        }

        private void btProgramHotkey5_Click(object sender, EventArgs e)
        {
            btProgramHotkeyClick(5);
        }

        private void btHotkey5_Click(object sender, EventArgs e)
        {
            btHotkeyClick(5);
        }

        private void btProgramHotkey6_Click(object sender, EventArgs e)
        {
            btProgramHotkeyClick(6);
        }

        private void btHotkey6_Click(object sender, EventArgs e)
        {
            btHotkeyClick(6);
        }

        private void btProgramHotkey7_Click(object sender, EventArgs e)
        {
            btProgramHotkeyClick(7);
        }

        private void btHotkey7_Click(object sender, EventArgs e)
        {
            btHotkeyClick(7);
        }

        private void btProgramHotkey8_Click(object sender, EventArgs e)
        {
            btProgramHotkeyClick(8);
        }

        private void btHotkey8_Click(object sender, EventArgs e)
        {
            btHotkeyClick(8);
        }

        private void btProgramHotkey9_Click(object sender, EventArgs e)
        {
            btProgramHotkeyClick(9);
        }

        private void btHotkey9_Click(object sender, EventArgs e)
        {
            btHotkeyClick(9);
        }

        private void btProgramHotkey10_Click(object sender, EventArgs e)
        {
            btProgramHotkeyClick(10);
        }

        private void btHotkey10_Click(object sender, EventArgs e)
        {
            btHotkeyClick(10);
        }

        private void btProgramHotkey11_Click(object sender, EventArgs e)
        {
            btProgramHotkeyClick(11);
        }

        private void btHotkey11_Click(object sender, EventArgs e)
        {
            btHotkeyClick(11);
        }

        private void btProgramHotkey12_Click(object sender, EventArgs e)
        {
            btProgramHotkeyClick(12);
        }

        private void btHotkey12_Click(object sender, EventArgs e)
        {
            btHotkeyClick(12);
        }

        private void btProgramHotkey13_Click(object sender, EventArgs e)
        {
            btProgramHotkeyClick(13);
        }

        private void btHotkey13_Click(object sender, EventArgs e)
        {
            btHotkeyClick(13);
        }

        private void btProgramHotkey14_Click(object sender, EventArgs e)
        {
            btProgramHotkeyClick(14);
        }

        private void btHotkey14_Click(object sender, EventArgs e)
        {
            btHotkeyClick(14);
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            // Close ends the dialog whether it was shown modally or not; the button's Cancel
            // result is what a modal caller receives.
            Close();
        }

        private void picDel3_Click(object sender, EventArgs e)
        {
            // The name box is cleared here on the form itself, while HotkeyHandler.DeleteHotkey
            // only receives the slot number. A PictureBox carries no DialogResult, so unlike the
            // row buttons this click never closes the dialog.
            tbHotkey3.Text = "";
            HotkeyHandler.DeleteHotkey(3);
        }

        private void picDel4_Click(object sender, EventArgs e)
        {
            tbHotkey4.Text = "";
            HotkeyHandler.DeleteHotkey(4);
        }

        private void picDel5_Click(object sender, EventArgs e)
        {
            tbHotkey5.Text = "";
            HotkeyHandler.DeleteHotkey(5);
        }

        private void picDel6_Click(object sender, EventArgs e)
        {
            tbHotkey6.Text = "";
            HotkeyHandler.DeleteHotkey(6);
        }

        private void picDel7_Click(object sender, EventArgs e)
        {
            tbHotkey7.Text = "";
            HotkeyHandler.DeleteHotkey(7);
        }

        private void picDel8_Click(object sender, EventArgs e)
        {
            tbHotkey8.Text = "";
            HotkeyHandler.DeleteHotkey(8);
        }

        private void picDel9_Click(object sender, EventArgs e)
        {
            tbHotkey9.Text = "";
            HotkeyHandler.DeleteHotkey(9);
        }

        private void picDel10_Click(object sender, EventArgs e)
        {
            tbHotkey10.Text = "";
            HotkeyHandler.DeleteHotkey(10);
        }

        private void picDel11_Click(object sender, EventArgs e)
        {
            tbHotkey11.Text = "";
            HotkeyHandler.DeleteHotkey(11);
        }

        private void picDel12_Click(object sender, EventArgs e)
        {
            tbHotkey12.Text = "";
            HotkeyHandler.DeleteHotkey(12);
        }

        private void picDel13_Click(object sender, EventArgs e)
        {
            tbHotkey13.Text = "";
            HotkeyHandler.DeleteHotkey(13);
        }

        private void picDel14_Click(object sender, EventArgs e)
        {
            // This is the last row, index 11 in the arrays; like the other delete handlers, it
            // clears only the name box before telling HotkeyHandler to remove slot 14.
            tbHotkey14.Text = "";
            HotkeyHandler.DeleteHotkey(14);
        }
    }
}
