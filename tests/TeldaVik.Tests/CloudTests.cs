using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using TeldaVik;
using TeldaVikClient.Utilities;
using TeldaVikRelay;
using Xunit;

namespace TeldaVik.Tests
{
    /// <summary>The Internet Access tab and CloudHandler, with the relay stand-in on loopback.</summary>
    [Collection("App")]
    public class CloudTests : IDisposable
    {
        private readonly App app;
        private readonly Relay relay = new Relay(IPAddress.Loopback);

        public CloudTests(App app)
        {
            this.app = app;
            relay.Start();
        }

        public void Dispose()
        {
            if (app.UI(() => app.Field<CheckBox>("cbCloud").Checked))
            {
                app.UI(() => app.Field<CheckBox>("cbCloud").Checked = false);
            }
            app.RemovePassword();
            relay.Stop();
        }

        /// <summary>A phone that reaches the PC through the relay's client port.</summary>
        private sealed class CloudPhone : IDisposable
        {
            private readonly TcpClient client = new TcpClient();
            public readonly NetworkStream Stream;
            public readonly Guid ClientID;

            public CloudPhone(App app, string password, Guid clientID, NetworkHandlerCommon.ConnectionType type = NetworkHandlerCommon.ConnectionType.Cloud_Primary)
            {
                ClientID = clientID;
                // A missing reply fails after 10 s instead of hanging the run.
                client.ReceiveTimeout = 10000;
                client.Connect(IPAddress.Loopback, NetworkHandlerCommon.CLOUD_PORT_CLIENT);
                Stream = client.GetStream();
                // The fields carry the connection type, the PC's ServerID, the phone's client ID
                // and the password. A wrong password changes the reply, not the connection.
                Relay.Write(Stream, NetworkHandlerCommon.CloudControl.Connect, String.Format("{0}|0|{1}|1|0|CloudPhone|{2}|0|{3}", (int)type, app.Form.ServerID, clientID, password));
                NetworkHandlerCommon.CloudControl control;
                // The reply is a ConnectResult number sent with the Connect control.
                Result = (NetworkHandlerCommon.ConnectResult)int.Parse(Relay.Read(Stream, out control));
                Assert.Equal(NetworkHandlerCommon.CloudControl.Connect, control);
            }

            public NetworkHandlerCommon.ConnectResult Result { get; private set; }

            public void Control(string control)
            {
                Relay.Write(Stream, NetworkHandlerCommon.CloudControl.Control, control);
            }

            public void Dispose()
            {
                client.Close();
            }
        }

        private string Status()
        {
            return app.UI(() => app.Field<Label>("lbCloudStatus").Text);
        }

        private void EnableInternetAccess(string password)
        {
            app.SetPassword(password);
            app.UI(() => app.Field<CheckBox>("cbCloud").Checked = true);
            // The status label is waited for, not the box, since connecting happens after the
            // tick.
            App.WaitUntil(() => Status() == "Connected");
        }

        /// <summary>
        /// A phone connects over the LAN with its client ID, which lists it unticked, then enables
        /// internet access, which ticks it; gives its row in the list.
        /// </summary>
        private int EnableOverLan(Guid clientID, string password)
        {
            CheckedListBox list = app.Field<CheckedListBox>("checkedListRemoteClients");
            int index = -1;
            // Part of the client ID goes into the name, so each phone gets its own row.
            string name = "Phone " + clientID.ToString().Substring(0, 8);
            using (Phone phone = new Phone())
            {
                Assert.Equal("0", phone.Ask(App.Machine + "|Connect|1|0|" + password + "|" + name + "|32|" + clientID).Split('|')[1]);
                // The index is set inside the wait, so it holds the row once found.
                App.WaitUntil(() => (index = app.UI(() => list.Items.Cast<object>().Select(item => item.ToString()).ToList().IndexOf(name))) >= 0);
                Assert.False(app.UI(() => list.GetItemChecked(index)));
                phone.Send(App.Machine + "|EnableInternetAccessibility|" + clientID + "|" + name);
            }
            // The message is handled later, so the tick is waited for.
            App.WaitUntil(() => app.UI(() => list.GetItemChecked(index)));
            return index;
        }

        [Fact]
        public void InternetAccessNeedsAPassword()
        {
            // A ticked password box is no password until one is applied.
            app.Tick("cbPassword", true);
            Assert.Equal("Add password before enabling cloud connectivity.", app.Dialog(() => app.UI(() => app.Field<CheckBox>("cbCloud").Checked = true)));
            App.WaitUntil(() => !app.UI(() => app.Field<CheckBox>("cbCloud").Checked));
        }

        [Fact]
        public void AllowedPhonesControlThePCThroughTheRelay()
        {
            EnableInternetAccess("cloud1");
            Assert.Equal("Enable", App.Key().GetValue("InternetAccessibility"));
            using (RegistryKey key = App.Key().OpenSubKey("InternetAccessibility"))
            {
                Assert.Equal("127.0.0.1", key.GetValue("LastConnectedServer"));
            }

            Guid allowed = Guid.NewGuid();
            int index = EnableOverLan(allowed, "cloud1");

            using (CloudPhone phone = new CloudPhone(app, "cloud1", allowed))
            {
                Assert.Equal(NetworkHandlerCommon.ConnectResult.Connected, phone.Result);
                long mark = App.Mark();
                phone.Control("MouseMove|7|7");
                App.WaitForStandIns(mark, "dx=7 dy=7 ");
                Assert.Equal(allowed, app.Field<CloudHandler>("cloudHandler").ConnectedClientID);

                // Unticked, the phone's controls are dropped, and that is kept in the registry.
                app.UI(() => app.Field<CheckedListBox>("checkedListRemoteClients").SetItemChecked(index, false));
                using (RegistryKey key = App.Key().OpenSubKey(@"InternetAccessibility\" + allowed))
                {
                    Assert.Equal("Disable", key.GetValue("InternetAccessibility"));
                }
                mark = App.Mark();
                phone.Control("MouseMove|9|9");
                phone.Control("KeyPressed|x");
                // Nothing can be waited for here, so dropped controls get a second to show up
                // before their absence is checked.
                Thread.Sleep(1000);
                Assert.DoesNotContain("dx=9 dy=9", App.StandInsSince(mark));
                // 0x58 is the virtual key for X.
                Assert.DoesNotContain("vk=0x58", App.StandInsSince(mark));
            }

            using (CloudPhone wrong = new CloudPhone(app, "wrong", Guid.NewGuid()))
            {
                // A wrong password is refused for a new client ID too.
                Assert.Equal(NetworkHandlerCommon.ConnectResult.AuthenticationFailure, wrong.Result);
            }
        }

        [Fact]
        public void ScreenAndWebcamStreamThroughTheRelayUntilThePhoneIsUnticked()
        {
            EnableInternetAccess("cloud2");
            Guid clientID = Guid.NewGuid();
            int index = EnableOverLan(clientID, "cloud2");

            using (CloudPhone primary = new CloudPhone(app, "cloud2", clientID))
            using (CloudPhone screen = new CloudPhone(app, "cloud2", clientID, NetworkHandlerCommon.ConnectionType.Cloud_PCScreen))
            using (CloudPhone webcam = new CloudPhone(app, "cloud2", clientID, NetworkHandlerCommon.ConnectionType.Cloud_Webcam))
            {
                long mark = App.Mark();
                primary.Control("MouseMove|1|1");
                App.WaitForStandIns(mark, "dx=1 dy=1 ");

                screen.Control("StreamScreen|0");
                // Each stream sends a length header, then a JPEG body starting FF D8.
                byte[] header = ControlsTests.ReadExactly(screen.Stream, NetworkHandlerCommon.SCREEN_HEADER_LENGTH);
                byte[] body = ControlsTests.ReadExactly(screen.Stream, (int)NetworkHandlerCommon.ReadLength(header));
                Assert.Equal(new byte[] { 0xFF, 0xD8 }, body.Take(2));

                webcam.Control("StreamWebcam");
                header = ControlsTests.ReadExactly(webcam.Stream, NetworkHandlerCommon.WEBCAM_HEADER_LENGTH);
                body = ControlsTests.ReadExactly(webcam.Stream, (int)NetworkHandlerCommon.ReadLength(header));
                Assert.Equal(new byte[] { 0xFF, 0xD8 }, body.Take(2));

                app.UI(() => app.Field<CheckedListBox>("checkedListRemoteClients").SetItemChecked(index, false));
                byte[] rest = new byte[100000];
                // Unticking the phone ends both streams; ReadUntilEnd gives 0 whether they are
                // closed or reset.
                Assert.Equal(0, ReadUntilEnd(screen.Stream, rest));
                Assert.Equal(0, ReadUntilEnd(webcam.Stream, rest));
            }
            App.WaitUntil(() => !app.Form.WebcamePreviewStarted);
        }

        /// <summary>
        /// Drains frames still in flight. It ends on a Read of 0 or an IOException, and gives 0
        /// either way.
        /// </summary>
        private static int ReadUntilEnd(NetworkStream stream, byte[] buffer)
        {
            int read;
            try
            {
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                }
            }
            catch (System.IO.IOException)
            {
                read = 0;
            }
            return read;
        }

        [Fact]
        public void ReconnectsWithANewPasswordAndBacksOffWhileTheRelayIsDown()
        {
            EnableInternetAccess("cloud3");
            app.SetPassword("cloud4");
            App.WaitUntil(() => Status() == "Connected");
            // Connected can show before the new password is in place, so phones are tried until
            // one is let in.
            App.WaitUntil(() =>
            {
                using (CloudPhone phone = new CloudPhone(app, "cloud4", Guid.NewGuid()))
                {
                    return phone.Result == NetworkHandlerCommon.ConnectResult.Connected;
                }
            });

            relay.Stop();
            // Retries wait 3 s, then twice that, and the longer waits below cover it.
            App.WaitUntil(() => Status() == "Not connected, retrying in 3 s");
            App.WaitUntil(() => Status() == "Not connected, retrying in 6 s", 10000);
            relay.Start();
            App.WaitUntil(() => Status() == "Connected", 15000);

            // A restart reads the setting and LastConnectedServer and reconnects by itself.
            app.UI(() => app.Field<CheckBox>("cbCloud").Checked = false);
            // InitializeCloudTab reads this value and ticks the box.
            App.Key().SetValue("InternetAccessibility", "Enable");
            app.Call("InitializeCloudTab", App.Key());
            Assert.True(app.UI(() => app.Field<CheckBox>("cbCloud").Checked));
            App.WaitUntil(() => Status() == "Connected");

            app.UI(() => app.Field<CheckBox>("cbCloud").Checked = false);
            Assert.Equal("Disabled", Status());
            // Leaving the relay takes a moment, so phones are tried until they get
            // Cloud_ServerNotConnected.
            App.WaitUntil(() =>
            {
                using (CloudPhone phone = new CloudPhone(app, "cloud4", Guid.NewGuid()))
                {
                    return phone.Result == NetworkHandlerCommon.ConnectResult.Cloud_ServerNotConnected;
                }
            });

            // Disabled, a new password does not connect it again.
            app.SetPassword("cloud5");
            // Nothing signals the absence of a reconnect, so a second passes before the check.
            Thread.Sleep(1000);
            Assert.Equal("Disabled", Status());
            using (CloudPhone phone = new CloudPhone(app, "cloud5", Guid.NewGuid()))
            {
                Assert.Equal(NetworkHandlerCommon.ConnectResult.Cloud_ServerNotConnected, phone.Result);
            }
        }

        [Fact]
        public void CloudPacketsCarryLengthControlAndEncryptedText()
        {
            byte[] packet = CloudHandler.StringToCloudPacket(NetworkHandlerCommon.CloudControl.Control, "MouseMove|1|2");
            // The layout is a 4-byte length, 1 control byte, then the encrypted text. The length
            // counts only the text, so it is packet.Length - 5.
            Assert.Equal((uint)(packet.Length - 5), NetworkHandlerCommon.ReadLength(packet));
            Assert.Equal((byte)NetworkHandlerCommon.CloudControl.Control, packet[4]);
            Assert.Equal("MouseMove|1|2", NetworkHandlerCommon.Decrypt(NetworkHandlerCommon.GetDecryptor(), packet, 5, packet.Length - 5));

            NetworkHandlerCommon.CloudControl control;
            Assert.Equal("MouseMove|1|2", CloudHandler.CloudPacketToString(packet, packet.Length, out control));
            Assert.Equal(NetworkHandlerCommon.CloudControl.Control, control);

            // A reply read into a larger buffer is read by its own length.
            byte[] larger = new byte[packet.Length + 40];
            packet.CopyTo(larger, 0);
            // The length given, not the buffer's, bounds the read, so the 40 trailing zero bytes
            // are ignored.
            Assert.Equal("MouseMove|1|2", CloudHandler.CloudPacketToString(larger, packet.Length, out control));
        }

        [Fact]
        public void RetriesWaitTwiceAsLongUpToTheMaximum()
        {
            // Waits double: the 3000 ms start gives 6000.
            Assert.Equal(6000, CloudHandler.NextWait(NetworkHandlerCommon.CLOUD_CONNECT_TIMEOUT_START));
            // A doubling past the maximum is cut to it, and the maximum stays put.
            Assert.Equal(NetworkHandlerCommon.CLOUD_CONNECT_TIMEOUT_MAX, CloudHandler.NextWait(200000));
            Assert.Equal(NetworkHandlerCommon.CLOUD_CONNECT_TIMEOUT_MAX, CloudHandler.NextWait(NetworkHandlerCommon.CLOUD_CONNECT_TIMEOUT_MAX));
        }
    }
}
