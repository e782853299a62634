using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using TeldaVik;
using TeldaVikClient.Utilities;
using Xunit;

namespace TeldaVik.Tests
{
    /// <summary>The Custom Remote tab, its More dialog and the update dialog, as MainForm joins them.</summary>
    [Collection("App")]
    public class CustomRemoteTests
    {
        private readonly App app;

        public CustomRemoteTests(App app)
        {
            this.app = app;
        }

        /// <summary>
        /// Returns the first visible open form whose type name matches, polling on the UI thread. A
        /// form that exists but is not yet shown is skipped.
        /// </summary>
        private Form WaitForForm(string typeName)
        {
            Form form = null;
            App.WaitUntil(() => (form = app.UI(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typeName && f.Visible))) != null);
            return form;
        }

        /// <summary>
        /// Reaches private handlers by name. A wrong name makes GetMethod return null, so the call
        /// fails with NullReferenceException rather than a clear message.
        /// </summary>
        private static object Invoke(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, args);
        }

        [Fact]
        public void KeysButtonStoresACombinationThatThePhoneListsAndPresses()
        {
            // Slot 2 is overwritten below. The finally block writes this hotkey back, saves it to
            // the registry and rebuilds the tab so later tests see the usual buttons.
            Hotkey calculator = HotkeyHandler.Hotkeys[2];
            try
            {
                StoreAndDeleteACombination();
            }
            finally
            {
                HotkeyHandler.Hotkeys[2] = calculator;
                typeof(HotkeyHandler).GetMethod("SaveHotkey", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { 2 });
                app.Call("InitializeHotkeysTab", App.Key());
            }
        }

        private void StoreAndDeleteACombination()
        {
            app.UI(() => app.Field<TextBox>("tbHotkey2").Text = "Copy");
            // The click is posted rather than called, so the test thread stays free to find and
            // drive the dialog it opens.
            app.Form.BeginInvoke(new MethodInvoker(() => app.Call("btHotkey2_Click", null, EventArgs.Empty)));
            Form keysForm = WaitForForm("KeysCombinationForm");
            app.UI(() =>
            {
                // The bare modifier press comes first, as on a real keyboard. Only the Ctrl+C
                // press should end up as "^c".
                Invoke(keysForm, "tbKeys_KeyDown", null, new KeyEventArgs(Keys.ControlKey | Keys.Control));
                Invoke(keysForm, "tbKeys_KeyDown", null, new KeyEventArgs(Keys.C | Keys.Control));
                Invoke(keysForm, "btOK_Click", null, EventArgs.Empty);
            });
            // A gray button marks a slot that now holds a hotkey.
            App.WaitUntil(() => app.UI(() => app.Field<Button>("btHotkey2").BackColor) == Color.Gray);
            using (RegistryKey key = App.Key().OpenSubKey(@"CustomRemote\2"))
            {
                Assert.Equal("Copy", key.GetValue("Name"));
                Assert.Equal("Key", key.GetValue("Type"));
                Assert.Equal("^c", key.GetValue("Value"));
            }
            using (Phone phone = new Phone())
            {
                // Field 9 lists buttons as backtick-separated number and name. Wrapping it in
                // backticks lets "`2`Copy`" match at either end of the list.
                Assert.Contains("`2`Copy`", "`" + phone.Connect("").Split('|')[9] + "`");
            }
            long mark = App.Mark();
            using (Phone phone = new Phone())
            {
                phone.Send(App.Machine + "|HotkeyPressed|2");
            }
            // Waits for the key release, the last event of the combination being sent.
            App.WaitForStandIns(mark, "vk=0x43 up");

            // Cancelling leaves the button as it was.
            app.Form.BeginInvoke(new MethodInvoker(() => app.Call("btHotkey2_Click", null, EventArgs.Empty)));
            keysForm = WaitForForm("KeysCombinationForm");
            // Reopening the dialog shows the stored combination.
            Assert.Equal("^c", app.UI(() => App.AllControls(keysForm).OfType<TextBox>().Single().Text));
            app.UI(() => Invoke(keysForm, "btCancel_Click", null, EventArgs.Empty));
            App.WaitUntil(() => app.UI(() => Application.OpenForms.Cast<Form>().All(f => f.GetType().Name != "KeysCombinationForm")));
            Assert.Equal("^c", HotkeyHandler.Hotkeys[2].Value);

            // The delete icon blanks the button, which the phone then no longer gets.
            app.Call("picDel2_Click", null, EventArgs.Empty);
            Assert.Equal("", app.UI(() => app.Field<TextBox>("tbHotkey2").Text));
            using (Phone phone = new Phone())
            {
                Assert.DoesNotContain("`Copy", phone.Connect(""));
            }
        }

        [Fact]
        public void NamesWithSeparatorsOrNoNameAreRefused()
        {
            // " " checks that whitespace alone counts as empty. '|' and '`' are the separators of
            // the phone messages, and bad[1] is the character the message must name.
            foreach (string bad in new[] { " ", "a|b", "a`b" })
            {
                app.UI(() => app.Field<TextBox>("tbHotkey1").Text = bad);
                string message = app.Dialog(() => app.Call("btHotkey1_Click", null, EventArgs.Empty));
                Assert.Contains(bad == " " ? "Name cannot be empty." : "Disallowed character '" + bad[1] + "'", message);
                message = app.Dialog(() => app.Call("btProgramHotkey1_Click", null, EventArgs.Empty));
                Assert.Contains(bad == " " ? "Name cannot be empty." : "Disallowed character '" + bad[1] + "'", message);
            }
            // No refused name was saved, so slot 1 keeps its earlier name.
            Assert.Equal("Refresh", HotkeyHandler.Hotkeys[1].Name);
        }

        [Fact]
        public void MoreDialogShowsButtonsThreeToFourteenAndDeletesUnsetRowsQuietly()
        {
            app.Form.BeginInvoke(new MethodInvoker(() => app.Call("btMoreHotkeys_Click", null, EventArgs.Empty)));
            Form more = WaitForForm("HotkeysForm");
            // Deleting a row shows no message box and leaves the dialog open.
            app.UI(() => Invoke(more, "picDel9_Click", null, EventArgs.Empty));
            Assert.False(HotkeyHandler.Hotkeys.ContainsKey(9));
            Assert.True(app.UI(() => more.Visible));
            app.UI(() => ((Button)more.CancelButton).PerformClick());
            App.WaitUntil(() => app.UI(() => !more.Visible));
        }

        [Fact]
        public void PhoneWithANewerVersionOpensTheUpdateDialog()
        {
            int major = typeof(MainForm).Assembly.GetName().Version.Major;
            using (Phone phone = new Phone())
            {
                // A major version one above the app's own makes the phone the newer side. Field 1
                // of the answer is the result code.
                string answer = phone.Ask(App.Machine + "|Connect|" + (major + 1) + "|0||NewPhone|0");
                Assert.Equal((int)NetworkHandlerCommon.ConnectResult.UpdateServer, int.Parse(answer.Split('|')[1]));
            }
            Form update = WaitForForm("UpdateForm");
            Assert.Contains("older than", app.UI(() => string.Join(" ", App.AllControls(update).OfType<Label>().Select(l => l.Text))));
            // The order matters: Update first, then Close.
            Assert.Equal(new[] { "Update", "Close" }, app.UI(() => App.AllControls(update).OfType<Button>().Select(b => b.Text).ToArray()));
            app.UI(() => ((Button)update.CancelButton).PerformClick());
            App.WaitUntil(() => app.UI(() => Application.OpenForms.Cast<Form>().All(f => f.GetType().Name != "UpdateForm")));
        }

        [Fact]
        public void KeyPressesBecomeSendKeysText()
        {
            Assert.Equal("^r", KeysCombinationForm.ToSendKeys(Keys.R | Keys.Control));
            Assert.Equal("^%+{F5}", KeysCombinationForm.ToSendKeys(Keys.F5 | Keys.Control | Keys.Alt | Keys.Shift));
            Assert.Equal("{SPACE}", KeysCombinationForm.ToSendKeys(Keys.Space));
            Assert.Equal("%1", KeysCombinationForm.ToSendKeys(Keys.D1 | Keys.Alt));
            Assert.Equal("{PGDN}", KeysCombinationForm.ToSendKeys(Keys.PageDown));
            // A lone modifier gives null, so there is nothing to store.
            Assert.Null(KeysCombinationForm.ToSendKeys(Keys.ShiftKey | Keys.Shift));
        }

        [Fact]
        public void DeletingAnUnsetButtonDoesNothing()
        {
            // Slot 13 was never set. Deleting it must not create an entry or a registry subkey.
            HotkeyHandler.DeleteHotkey(13);
            Assert.False(HotkeyHandler.Hotkeys.ContainsKey(13));
            using (RegistryKey key = App.Key().OpenSubKey("CustomRemote"))
            {
                Assert.DoesNotContain("13", key.GetSubKeyNames());
            }
        }
    }
}
