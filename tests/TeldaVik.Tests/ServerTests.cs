using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using TeldaVik;
using TeldaVikClient.Utilities;
using Xunit;

namespace TeldaVik.Tests
{
    /// <summary>
    /// Tests in this collection share one App and run one after another, so each test undoes the
    /// password, tray and registry changes it makes.
    /// </summary>
    [Collection("App")]
    public class ServerTests
    {
        private readonly App app;
        private static readonly int Major = typeof(MainForm).Assembly.GetName().Version.Major;

        public ServerTests(App app)
        {
            this.app = app;
        }

        [Fact]
        public void MainWindowShowsTabsNameAndVersionAndListens()
        {
            string[] tabs = app.UI(() => app.Field<TabControl>("tabControl1").TabPages.Cast<TabPage>().Select(t => t.Text).ToArray());
            Assert.Equal(new[] { "General", "Password", "Internet Access", "Hotspot", "Custom Remote", "Microphone", "Webcam" }, tabs);
            Assert.Equal(App.Machine, app.UI(() => app.Field<Label>("lbNameValue").Text));
            Assert.Equal(typeof(MainForm).Assembly.GetName().Version.ToString(), app.UI(() => app.Field<Label>("lbVersionValue").Text));
            using (TcpClient client = new TcpClient())
            {
                // Connect throws if nothing listens on port 61314, which fails the test.
                client.Connect("127.0.0.1", 61314);
            }
        }

        [Fact]
        public void MinimizeAndCloseHideInTrayAndTrayIconOpens()
        {
            app.Call("btMinimize_Click", null, EventArgs.Empty);
            Assert.False(app.UI(() => app.Form.Visible));
            app.Call("notifyIcon1_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.True(app.UI(() => app.Form.Visible));

            FormClosingEventArgs closing = new FormClosingEventArgs(CloseReason.UserClosing, false);
            app.Call("MainForm_FormClosing", null, closing);
            // Cancelling the close keeps the app running in the tray.
            Assert.True(closing.Cancel);
            Assert.False(app.UI(() => app.Form.Visible));
            Assert.True(app.UI(() => app.Field<NotifyIcon>("notifyIcon1").Visible));
            // This reopens the window for the tests that follow.
            app.Call("OpenUI");
        }

        [Fact]
        public void AutoStartWritesAndRemovesTheRunEntry()
        {
            Func<object> runValue = () =>
            {
                using (RegistryKey run = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run"))
                {
                    return run.GetValue("PC Remote Server");
                }
            };
            // Unticking first means the next tick is a change from a known state, whatever an
            // earlier test left.
            app.Tick("cbAutoStart", false);
            app.Tick("cbAutoStart", true);
            Assert.Equal(Application.ExecutablePath + " /silent", runValue());
            app.Tick("cbAutoStart", false);
            Assert.Null(runValue());
        }

        [Fact]
        public void ExtraLoggingIsKeptAndTurnsVerboseLinesOn()
        {
            using (Phone phone = new Phone())
            {
                app.Tick("cbExtraLog", true);
                Assert.Equal("Enable", App.Key().GetValue("ExtraLogging"));
                Assert.Equal("Ping|41", phone.Ask(App.Machine + "|Ping|41"));
                Assert.Contains("Received control: Ping|41", App.Log());

                app.Tick("cbExtraLog", false);
                Assert.Equal("Disable", App.Key().GetValue("ExtraLogging"));
                Assert.Equal("Ping|42", phone.Ask(App.Machine + "|Ping|42"));
                Assert.DoesNotContain("Received control: Ping|42", App.Log());
            }
        }

        [Fact]
        public void DiscoverIsAnsweredTwiceWithThePasswordFlag()
        {
            using (Phone phone = new Phone())
            {
                string expected = "Discover|0|" + App.Machine + "|" + Major + "|0";
                Assert.Equal(expected, phone.Ask("Discover"));
                // The same Discover reply arrives a second time.
                Assert.Equal(expected, phone.TryReceive());

                app.SetPassword("secret1");
                try
                {
                    // With a password set, the flag field changes from 0 to 2.
                    Assert.Equal("Discover|2|" + App.Machine + "|" + Major + "|0", phone.Ask("Discover"));
                }
                finally
                {
                    // The password is removed even when the assertion fails, so later tests see an
                    // unprotected server.
                    app.RemovePassword();
                }
            }
        }

        [Fact]
        public void PasswordRefusesBadCharactersAndIsStoredHashed()
        {
            app.Tick("cbPassword", true);
            foreach (string bad in new[] { "", "a|b", "a`b", "a b", "a'b", "a\"b" })
            {
                app.UI(() => app.Field<TextBox>("tbPassword").Text = bad);
                string message = app.Dialog(() => app.Call("SetPassword"));
                // Each non-empty bad value is three characters with the refused one in the middle,
                // so bad[1] names it. The empty value is checked first because bad[1] would throw
                // on it.
                Assert.Contains(bad == "" ? "Password cannot be empty." : "Disallowed character '" + bad[1] + "'", message);
                Assert.Null(App.Key().GetValue("HashedPassword"));
            }

            app.UI(() => app.Field<TextBox>("tbPassword").Text = "good-one");
            Assert.Equal("Password successfully applied.", app.Dialog(() => app.Call("SetPassword")));
            string stored = (string)App.Key().GetValue("HashedPassword");
            Assert.Equal(NetworkHandlerCommon.GenerateHashedPassword("good-one"), stored);

            // A restart reads it back.
            app.UI(() => app.Form.HashedPassword = null);
            // This clears the in-memory hash and reloads it from the registry key, as a restart
            // would.
            app.Call("InitializePasswordCheck", App.Key());
            Assert.Equal(stored, app.Form.HashedPassword);

            app.RemovePassword();
            Assert.Null(App.Key().GetValue("HashedPassword"));
            Assert.False(app.Form.IsPasswordProtected());
        }

        [Fact]
        public void ConnectAnswersByPasswordAndVersion()
        {
            using (Phone phone = new Phone())
            {
                string connected = phone.Connect("");
                string[] parts = connected.Split('|');
                Assert.Equal("Connect", parts[0]);
                Assert.Equal(((int)NetworkHandlerCommon.ConnectResult.Connected).ToString(), parts[1]);
                Assert.Equal(App.Machine, parts[3]);
                Assert.Contains("0`Notepad", parts[9]);
                Assert.Equal(app.Form.ServerID, parts[10]);
                // The balloon text is set after the reply arrives, so the test polls for it.
                App.WaitUntil(() => app.UI(() => app.Field<NotifyIcon>("notifyIcon1").BalloonTipText) == "Connected: TestPhone");

                // A phone whose major version is one below the server's is told to update.
                string older = phone.Ask(App.Machine + "|Connect|" + (Major - 1) + "|0||TestPhone|0");
                Assert.Equal((int)NetworkHandlerCommon.ConnectResult.UpdateClient, int.Parse(older.Split('|')[1]));

                app.SetPassword("secret2");
                try
                {
                    // Not connected yet: controls are ignored and TCP is closed.
                    phone.Send(App.Machine + "|Ping|5");
                    // The one-second wait without a reply shows the Ping was dropped.
                    Assert.Null(phone.TryReceive(1000));
                    App.WaitUntil(() => app.UI(() => app.Field<NotifyIcon>("notifyIcon1").BalloonTipText) == "Ignored request. Reconnect after entering password.");
                    Assert.Empty(Phone.Tcp("CommandGetProcesses"));

                    Assert.Equal((int)NetworkHandlerCommon.ConnectResult.AuthenticationFailure, int.Parse(phone.Connect("wrong").Split('|')[1]));
                    phone.Send(App.Machine + "|Ping|6");
                    Assert.Null(phone.TryReceive(1000));

                    Assert.Equal((int)NetworkHandlerCommon.ConnectResult.Connected, int.Parse(phone.Connect(NetworkHandlerCommon.GenerateHashedPassword("secret2")).Split('|')[1]));
                    Assert.Equal("Ping|7", phone.Ask(App.Machine + "|Ping|7"));
                    // Both the hash and the plain password connect.
                    Assert.Equal((int)NetworkHandlerCommon.ConnectResult.Connected, int.Parse(phone.Connect("secret2").Split('|')[1]));
                }
                finally
                {
                    app.RemovePassword();
                }
            }
        }

        [Fact]
        public void TroubleshootShowsTheResultForThisNetwork()
        {
            string text = app.Dialog(() => app.Call("HandleTroubleshoot"), "TroubleshootForm");
            Assert.Contains("Error 2001", text);

            // The Log File button offers troubleshooting first.
            Assert.Contains("troubleshoot", app.Dialog(() => app.Call("btLog_Click", null, EventArgs.Empty), answer: DialogResult.Yes));
            // The empty action only collects the troubleshoot window that the Yes answer opened.
            Assert.Contains("Error 2001", app.Dialog(() => { }, "TroubleshootForm"));

            // A phone address on another subnet of the PC's network is refused before any ping; a
            // ping that cannot be sent, as to the network's broadcast address, is a failed one.
            Assert.Contains("Error 2003", TestPhoneIP("127.0.1.10", "127.0.1.0", "127.0.3.5"));
            Assert.Contains("Error 2005", TestPhoneIP("127.255.255.10", "127.255.255.0", "127.255.255.255"));
        }

        /// <summary>The phone address check of a PC on a /24 network; gives the message it shows.</summary>
        private string TestPhoneIP(string pc, string network, string phone)
        {
            TroubleshootForm form = app.UI(() => new TroubleshootForm(TroubleshootForm.TroubleshootCode.CheckPhoneIP,
                IPAddress.Parse(pc), IPAddress.Parse(network), IPAddress.Parse("255.255.255.0")));
            try
            {
                app.UI(() =>
                {
                    form.Show();
                    string[] octets = phone.Split('.');
                    // The phone address must have exactly four dotted parts.
                    for (int i = 0; i < 4; i++)
                    {
                        Field<TextBox>(form, "tbIP" + (i + 1)).Text = octets[i];
                    }
                });
                // The click handler is private, so it is called through reflection. A renamed
                // handler makes test null and Invoke throw.
                MethodInfo test = typeof(TroubleshootForm).GetMethod("btTestIP_Click", BindingFlags.NonPublic | BindingFlags.Instance);
                return app.Dialog(() => test.Invoke(form, new object[] { null, EventArgs.Empty }));
            }
            finally
            {
                app.UI(() => form.Dispose());
            }
        }

        private static T Field<T>(object owner, string name)
        {
            // A missing field name makes GetField return null, and the call throws.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        [Fact]
        public void CommandOutputLargerThanThePipeIsReadWhole()
        {
            // 30000 lines is more output than a pipe buffer holds, so this only ends if the output
            // is read while the process runs. It needs "seq" on the path.
            string output = MainForm.LaunchCommand("seq", "30000");
            Assert.EndsWith("\n29999\n30000\n", output);
        }

        [Fact]
        public void EncodedPacketsThatAreNotBase64DecodeToNothing()
        {
            byte[] packet = System.Text.Encoding.UTF8.GetBytes("not base64!");
            // Input that is not Base64 gives an empty string instead of an exception.
            Assert.Equal("", NetworkHandler.EncodedPacketToString(packet, packet.Length));
            // The 20 bytes are the encoded packet followed by zero bytes. Decoding all 20 still
            // gives "Ping|1", so trailing zeros are ignored. "Ping|1" encodes to 8 bytes, which
            // fits.
            byte[] padded = new byte[20];
            Phone.Encode("Ping|1").CopyTo(padded, 0);
            Assert.Equal("Ping|1", NetworkHandler.EncodedPacketToString(padded, padded.Length));
        }
    }
}
