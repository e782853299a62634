using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using TeldaVik;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TeldaVik.Tests
{
    /// <summary>
    /// The program as Program.Main joins it: one MainForm on its own UI thread, with its UDP and
    /// TCP server on port 61314, started once for all tests on a fresh registry.
    /// </summary>
    public sealed class App : IDisposable
    {
        public static readonly string Machine = Environment.MachineName.ToUpper();
        public const string RegistryPath = @"SOFTWARE\PC Remote\PC Remote";
        private readonly Thread uiThread;

        [DllImport("libc")]
        private static extern int dup2(int oldFd, int newFd);

        private static readonly string StandInsFile = Path.Combine(Path.GetTempPath(), "teldavik-stand-ins-" + Process.GetCurrentProcess().Id + ".log");
        private static FileStream standIns;

        public App()
        {
            // What the stand-ins report on standard error, this process's and its children's, goes
            // to a file that the tests read.
            standIns = new FileStream(StandInsFile, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
            dup2((int)standIns.SafeFileHandle.DangerousGetHandle(), 2);
            Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run").Close();
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\PC Remote", false);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath))
            {
                // The cloud relay and its monitor go to the relay stand-in on this machine, and
                // the monitor's mail to the mail stand-in.
                key.SetValue("CloudAddress", "127.0.0.1");
                key.SetValue("CloudMonitorMailServer", "localhost");
            }

            ManualResetEvent shown = new ManualResetEvent(false);
            uiThread = new Thread(() =>
            {
                Program.mainForm = new MainForm();
                Program.mainForm.Shown += (sender, e) => shown.Set();
                Application.Run(Program.mainForm);
            });
            uiThread.SetApartmentState(ApartmentState.STA);
            uiThread.IsBackground = true;
            uiThread.Start();
            Assert.True(shown.WaitOne(60000), "the main window did not open");

            using (Phone phone = new Phone())
            {
                WaitUntil(() =>
                {
                    phone.Send("Discover");
                    return phone.TryReceive(500) != null;
                });
            }
        }

        public MainForm Form
        {
            get { return Program.mainForm; }
        }

        private bool Exited
        {
            get { return !uiThread.IsAlive; }
        }

        public void UI(Action action)
        {
            Form.Invoke(action);
        }

        public T UI<T>(Func<T> func)
        {
            return (T)Form.Invoke(func);
        }

        public T Field<T>(string name)
        {
            return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        /// <summary>Runs a MainForm method on the UI thread, as its event handler would.</summary>
        public object Call(string name, params object[] args)
        {
            MethodInfo method = typeof(MainForm).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            return UI(() => method.Invoke(Form, args));
        }

        /// <summary>
        /// Starts an action on the UI thread and waits for the modal dialog of the given type that it
        /// opens; answers it with the button result and returns the dialog's text.
        /// </summary>
        public string Dialog(Action action, string typeName = "MessageBoxForm", DialogResult answer = DialogResult.OK)
        {
            Form.BeginInvoke(action);
            Form dialog = null;
            WaitUntil(() => (dialog = UI(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typeName && f.Visible))) != null);
            return UI(() =>
            {
                FieldInfo textField = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                string text = textField != null ? (string)textField.GetValue(dialog)
                    : string.Join("\n", AllControls(dialog).OfType<Label>().Select(l => l.Text));
                dialog.DialogResult = answer;
                dialog.Close();
                return text;
            });
        }

        public static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in AllControls(child))
                {
                    yield return grandChild;
                }
            }
        }

        public static void WaitUntil(Func<bool> condition, int timeout = 20000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeout);
            while (!condition())
            {
                if (DateTime.Now > end)
                {
                    throw new TimeoutException("condition not met in time");
                }
                Thread.Sleep(50);
            }
        }

        public static string Log()
        {
            using (FileStream stream = new FileStream(LogHandler.logFilename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>Where the stand-ins' report stands now; StandInsSince reads on from there.</summary>
        public static long Mark()
        {
            return new FileInfo(StandInsFile).Length;
        }

        public static string StandInsSince(long mark)
        {
            using (FileStream stream = new FileStream(StandInsFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                stream.Seek(mark, SeekOrigin.Begin);
                return new StreamReader(stream).ReadToEnd();
            }
        }

        /// <summary>Waits until the stand-ins have reported the text since the mark.</summary>
        public static string WaitForStandIns(long mark, string text)
        {
            string report = "";
            try
            {
                WaitUntil(() => (report = StandInsSince(mark)).Contains(text), 10000);
            }
            catch (TimeoutException)
            {
                Assert.Contains(text, report);
            }
            return report;
        }

        public static RegistryKey Key()
        {
            return Registry.CurrentUser.OpenSubKey(RegistryPath, true);
        }

        /// <summary>Ticks or unticks a check box as a click does: through CheckState, so both of its events fire.</summary>
        public void Tick(string name, bool value)
        {
            UI(() => Field<CheckBox>(name).CheckState = value ? CheckState.Checked : CheckState.Unchecked);
        }

        public void SetPassword(string password)
        {
            Tick("cbPassword", true);
            UI(() => Field<TextBox>("tbPassword").Text = password);
            Dialog(() => Call("SetPassword"));
        }

        public void RemovePassword()
        {
            Tick("cbPassword", false);
        }

        /// <summary>
        /// Last of all: the Exit button ends the program and its server. A failure here
        /// fails the run as the collection's cleanup.
        /// </summary>
        public void Dispose()
        {
            long mark = Mark();
            int logLength = Log().Length;
            Call("btExit_Click", null, EventArgs.Empty);
            WaitUntil(() => Exited);
            Thread.Sleep(500);
            Assert.DoesNotContain("An unexpected error occurred", Log().Substring(logLength));
            // Exit stops the hosted network and closes the WiFi service's handle.
            Assert.Contains("wlanapi: WlanHostedNetworkStopUsing", StandInsSince(mark));
            Assert.Contains("wlanapi: WlanCloseHandle", StandInsSince(mark));
            using (TcpClient client = new TcpClient())
            {
                Assert.ThrowsAny<SocketException>(() => client.Connect("127.0.0.1", 61314));
            }
        }
    }

    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<App>
    {
    }

    /// <summary>A phone on loopback: packets are Base64 of their UTF-8 text.</summary>
    public sealed class Phone : IDisposable
    {
        private readonly UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));

        public static byte[] Encode(string text)
        {
            return Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes(text)));
        }

        public static string Decode(byte[] packet, int count)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(Encoding.UTF8.GetString(packet, 0, count)));
        }

        public void Send(string text)
        {
            byte[] packet = Encode(text);
            udp.Send(packet, packet.Length, new IPEndPoint(IPAddress.Loopback, 61314));
        }

        public string TryReceive(int timeout = 10000)
        {
            udp.Client.ReceiveTimeout = timeout;
            try
            {
                IPEndPoint from = null;
                byte[] packet = udp.Receive(ref from);
                return Decode(packet, packet.Length);
            }
            catch (SocketException)
            {
                return null;
            }
        }

        public string Ask(string text)
        {
            Send(text);
            return TryReceive();
        }

        public string Connect(string password, string flagsAndId = "0")
        {
            return Ask(App.Machine + "|Connect|1|0|" + password + "|TestPhone|" + flagsAndId);
        }

        /// <summary>Sends one TCP control and reads what comes back until the server closes.</summary>
        public static byte[] Tcp(string text, bool encoded = true)
        {
            using (TcpClient client = new TcpClient())
            {
                client.Connect(IPAddress.Loopback, 61314);
                client.ReceiveTimeout = 10000;
                NetworkStream stream = client.GetStream();
                byte[] packet = encoded ? Encode(text) : Encoding.UTF8.GetBytes(text);
                stream.Write(packet, 0, packet.Length);
                MemoryStream received = new MemoryStream();
                try
                {
                    stream.CopyTo(received);
                }
                catch (IOException)
                {
                }
                return received.ToArray();
            }
        }

        public void Dispose()
        {
            udp.Close();
        }
    }
}
