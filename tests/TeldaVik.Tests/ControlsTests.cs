using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using TeldaVik;
using TeldaVikClient.Utilities;
using Xunit;

namespace TeldaVik.Tests
{
    /// <summary>The phone's controls as NetworkHandler hands them on, read from the stand-ins' reports.</summary>
    [Collection("App")]
    public class ControlsTests
    {
        private readonly App app;

        public ControlsTests(App app)
        {
            this.app = app;
        }

        /// <summary>
        /// The report is marked first, so only this control's lines are read. The phone is closed
        /// before waiting, and the report up to the expected text is returned.
        /// </summary>
        private static string Control(string control, string expected)
        {
            long mark = App.Mark();
            using (Phone phone = new Phone())
            {
                phone.Send(App.Machine + "|" + control);
            }
            return App.WaitForStandIns(mark, expected);
        }

        private static string[] Lines(string report, string prefix)
        {
            // Keeps lines starting with the prefix and cuts the prefix off.
            return report.Split('\n').Where(l => l.StartsWith(prefix)).Select(l => l.Substring(prefix.Length)).ToArray();
        }

        [Fact]
        public void MouseControlsMoveAndClickThePointer()
        {
            string report = Control("MouseMove|10|-5", "dx=10 dy=-5 flags=MOVE ");
            // The line ends with pointer=x,y, where the pointer is after the move.
            string before = Lines(report, "user32: SendInput mouse ").Last();
            int x = int.Parse(before.Split('=').Last().Split(',')[0]);
            // A relative move of 3 must take the pointer from x to x + 3.
            Control("MouseMove|3|0", "pointer=" + (x + 3) + ",");

            // With this bound the screen spans the whole 0..65535 absolute range. MouseTo 50 and
            // 100 give 65535 * 50 / 100 = 32767 and 65535.
            ScreenHandler.CurrentScreenBound = new Rectangle(0, 0, 65535, 65535);
            Control("MouseTo|50|100", "dx=32767 dy=65535 flags=MOVE|VIRTUALDESK|ABSOLUTE");

            report = Control("Control|" + (int)NetworkHandlerCommon.Control.MouseLeftClick, "flags=LEFTUP");
            // A click is a down then an up; Substring(6) cuts "flags=".
            Assert.Equal(new[] { "LEFTDOWN", "LEFTUP" }, Lines(report, "user32: SendInput mouse ").Select(l => l.Split(' ')[2].Substring(6)));
            Control("Control|" + (int)NetworkHandlerCommon.Control.MouseRightDown, "flags=RIGHTDOWN ");
            Control("Control|" + (int)NetworkHandlerCommon.Control.MouseCenterUp, "flags=MIDDLEUP ");
        }

        [Fact]
        public void MouseToScalesOnTheCapturedScreen()
        {
            Rectangle desktop = SystemInformation.VirtualScreen;
            // The captured screen is the right half of the desktop. Its left edge and half height
            // land near the middle of 0..65535.
            ScreenHandler.CurrentScreenBound = new Rectangle(desktop.Width / 2, 0, desktop.Width / 2, desktop.Height);
            long mark = App.Mark();
            MouseHandler.To(0, 50);
            string line = Lines(App.WaitForStandIns(mark, "ABSOLUTE"), "user32: SendInput mouse ").Single();
            int dx = int.Parse(line.Split(' ')[0].Substring(3));
            int dy = int.Parse(line.Split(' ')[1].Substring(3));
            // A range, since rounding on desktop sizes shifts the result a little.
            Assert.InRange(dx, 32700, 32800);
            Assert.InRange(dy, 32700, 32800);
            // Restored to the bound the other tests expect.
            ScreenHandler.CurrentScreenBound = new Rectangle(0, 0, 65535, 65535);
        }

        [Fact]
        public void KeyControlsPlayModifiersAroundTheKeys()
        {
            // Modifiers go down before the key and up after it, in reverse; 46 is 0x2E.
            string report = Control("KeyStrokes|3|46|0|0", "vk=0x11 up");
            Assert.Equal(new[] { "vk=0x11 down", "vk=0x12 down", "vk=0x2E down", "vk=0x2E up", "vk=0x12 up", "vk=0x11 up" }, Lines(report, "user32: SendInput key "));

            // KeyDown holds the modifier, then 65 and 66, which are 0x41 and 0x42.
            report = Control("KeyDown|4|65|66|0", "vk=0x42 down");
            Assert.Equal(new[] { "vk=0x10 down", "vk=0x41 down", "vk=0x42 down" }, Lines(report, "user32: SendInput key "));
            // KeyUp lets go in reverse, modifier last.
            report = Control("KeyUp|4|65|66|0", "vk=0x10 up");
            Assert.Equal(new[] { "vk=0x42 up", "vk=0x41 up", "vk=0x10 up" }, Lines(report, "user32: SendInput key "));
            report = Control("KeyDown|10|0|0|0", "vk=0x5B down");
            Assert.Equal(new[] { "vk=0x11 down", "vk=0x5B down" }, Lines(report, "user32: SendInput key "));
            // Released so no key stays held for the next test.
            Control("KeyUp|10|0|0|0", "vk=0x5B up");
        }

        [Fact]
        public void KeyPressedTypesSendKeysText()
        {
            // In SendKeys text, ^ holds Control around the next key.
            string report = Control("KeyPressed|^r", "vk=0x11 up");
            Assert.Equal(new[] { "vk=0x11 down", "vk=0x52 down", "vk=0x52 up", "vk=0x11 up" }, Lines(report, "user32: SendInput key "));

            // + holds Shift around (ab), and capital C also takes Shift. {ENTER 2} and ~ make
            // three Enters. é and the braced % go as Unicode characters.
            report = Control("KeyPressed|+(ab)C{ENTER 2}~é{%}", "unicode=0x0025 up");
            Assert.Equal(new[] {
                "vk=0x10 down", "vk=0x41 down", "vk=0x41 up", "vk=0x42 down", "vk=0x42 up", "vk=0x10 up",
                "vk=0x10 down", "vk=0x43 down", "vk=0x43 up", "vk=0x10 up",
                "vk=0x0D down", "vk=0x0D up", "vk=0x0D down", "vk=0x0D up", "vk=0x0D down", "vk=0x0D up",
                "unicode=0x00E9 down", "unicode=0x00E9 up", "unicode=0x0025 down", "unicode=0x0025 up" }, Lines(report, "user32: SendInput key "));
        }

        [Fact]
        public void SoundMediaPowerAndMediaCenterControlsReachWindows()
        {
            Dictionary<NetworkHandlerCommon.Control, string> expected = new Dictionary<NetworkHandlerCommon.Control, string>
            {
                { NetworkHandlerCommon.Control.SoundMute, "vk=0xAD up" },
                { NetworkHandlerCommon.Control.SoundDecrease, "vk=0xAE up" },
                { NetworkHandlerCommon.Control.SoundIncrease, "vk=0xAF up" },
                { NetworkHandlerCommon.Control.PowerShutdown, "shutdown.exe: /s /t 0" },
                { NetworkHandlerCommon.Control.PowerHibernate, "shutdown.exe: /h" },
                { NetworkHandlerCommon.Control.PowerSleep, "rundll32.exe: powrprof.dll,SetSuspendState 0,1,0" },
                { NetworkHandlerCommon.Control.PowerRestart, "shutdown.exe: /r /t 0" },
                { NetworkHandlerCommon.Control.PowerLogout, "shutdown.exe: /l" },
                { NetworkHandlerCommon.Control.PowerMonitorOff, "SC_MONITORPOWER 2" },
                { NetworkHandlerCommon.Control.PowerMonitorOn, "SC_MONITORPOWER -1" },
                { NetworkHandlerCommon.Control.MediaCenterDiscPlayBack, "ehshell.exe: /playdvd" },
                { NetworkHandlerCommon.Control.MediaCenterGeneral, "ehshell.exe: \n" },
                { NetworkHandlerCommon.Control.MediaCenterMusic, "ehshell.exe: /homepage:Audio.Home.xml" },
                { NetworkHandlerCommon.Control.MediaCenterPicture, "ehshell.exe: /homepage:Photos.xml" },
                { NetworkHandlerCommon.Control.MediaCenterRecordedTV, "ehshell.exe: /homepage:VideoRecordedPrograms.xml" },
                { NetworkHandlerCommon.Control.MediaCenterVideo, "ehshell.exe: /homepage:VideoCollection.xml" },
                { NetworkHandlerCommon.Control.MediaCenterUp, "vk=0x26 up" },
                { NetworkHandlerCommon.Control.MediaCenterDown, "vk=0x28 up" },
                { NetworkHandlerCommon.Control.MediaCenterLeft, "vk=0x25 up" },
                { NetworkHandlerCommon.Control.MediaCenterRight, "vk=0x27 up" },
                { NetworkHandlerCommon.Control.MediaCenterBack, "vk=0x08 up" },
                { NetworkHandlerCommon.Control.MediaCenterEnter, "vk=0x0D up" },
                { NetworkHandlerCommon.Control.MediaCenterPageUp, "vk=0x21 up" },
                { NetworkHandlerCommon.Control.MediaCenterPageDown, "vk=0x22 up" },
                { NetworkHandlerCommon.Control.MediaNextTrack, "vk=0xB0 up" },
                { NetworkHandlerCommon.Control.MediaPreviousTrack, "vk=0xB1 up" },
                { NetworkHandlerCommon.Control.MediaStop, "vk=0xB2 up" },
                { NetworkHandlerCommon.Control.MediaPlayPause, "vk=0xB3 up" },
                { NetworkHandlerCommon.Control.MediaPlay, "WM_APPCOMMAND command=46" },
                { NetworkHandlerCommon.Control.MediaPause, "WM_APPCOMMAND command=47" },
                { NetworkHandlerCommon.Control.MediaRecord, "WM_APPCOMMAND command=48" },
                { NetworkHandlerCommon.Control.MediaFastForward, "WM_APPCOMMAND command=49" },
                { NetworkHandlerCommon.Control.MediaRewind, "WM_APPCOMMAND command=50" },
                { NetworkHandlerCommon.Control.MediaChannelUp, "WM_APPCOMMAND command=51" },
                { NetworkHandlerCommon.Control.MediaChannelDown, "WM_APPCOMMAND command=52" },
            };
            foreach (KeyValuePair<NetworkHandlerCommon.Control, string> control in expected)
            {
                // Each control is waited for alone, so a missing one fails on its own text. A
                // trailing newline, as with ehshell.exe, checks that no arguments were passed.
                Control("Control|" + (int)control.Key, control.Value);
            }
        }

        [Fact]
        public void CommandsFocusWindowsShutDownAndOpenPrograms()
        {
            // Without a class, FindWindow is given null for it.
            Control("CommandSetFocus|Untitled - Notepad", "FindWindow class=(null) title=Untitled - Notepad");
            Control("CommandSetWindowFocus|Calculator|CalcFrame", "FindWindow class=CalcFrame title=Calculator");
            Control("CommandSetProcessFocus|" + Process.GetCurrentProcess().ProcessName, "SetForegroundWindow");
            Control("CommandPowerShutdown|60", "shutdown.exe: /s /t 60");
            // The newline checks that notepad starts with no arguments.
            Control("CommandOpenApplication|notepad.exe", "notepad.exe: \n");
            Control("CommandOpenFile|calc.exe|/x", "calc.exe: /x");
            // A zunemp: link gets -link:, while a file path is passed as it is.
            Control("CommandZuneOpenSong|zunemp:track1", "zune.exe: -link:zunemp:track1");
            Control("CommandZuneOpenSong|D:\\Music\\a.mp3", "zune.exe: D:\\Music\\a.mp3");
        }

        [Fact]
        public void DefaultHotkeysOpenProgramsAndPlayKeys()
        {
            // The default hotkeys: 0 opens notepad, 1 types Control+R and 2 opens calc.
            Control("HotkeyPressed|0", "notepad.exe: ");
            string report = Control("HotkeyPressed|1", "vk=0x11 up");
            Assert.Equal(new[] { "vk=0x11 down", "vk=0x52 down", "vk=0x52 up", "vk=0x11 up" }, Lines(report, "user32: SendInput key "));
            Control("HotkeyPressed|2", "calc.exe: ");
        }

        [Fact]
        public void BrowserOpensInTheInternetExplorerWindowWhenItIsTheDefault()
        {
            const string userChoice = @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice";
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(userChoice))
            {
                // Makes Internet Explorer the user's default browser for http.
                key.SetValue("Progid", "IE.HTTP");
            }
            try
            {
                // Cleared so the first URL opens a new window, which the second must reuse.
                NetworkHandler.ieWindow = null;
                Control("CommandOpenBrowser|http://one.example/", "InternetExplorer: Navigate http://one.example/");
                SHDocVw.InternetExplorer window = NetworkHandler.ieWindow;
                Assert.True(window.Visible);
                Control("CommandOpenBrowser|http://two.example/", "InternetExplorer: Navigate http://two.example/");
                Assert.Same(window, NetworkHandler.ieWindow);
                // Each call toggles full screen.
                Control("CommandIEFullScreen", "InternetExplorer: FullScreen=True");
                Control("CommandIEFullScreen", "InternetExplorer: FullScreen=False");
                Control("CommandIERefresh", "InternetExplorer: Refresh2 0");
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(userChoice, false);
            }
            // With the choice removed, Internet Explorer no longer counts as the default.
            Assert.False(CommandHandler.IsIEDefaultBrowser());
        }

        private static string TcpText(string control)
        {
            return Encoding.UTF8.GetString(Phone.Tcp(control));
        }

        [Fact]
        public void FileListsAnswerOverTcp()
        {
            string folder = Path.Combine(Path.GetTempPath(), "teldavik-files-" + Guid.NewGuid());
            // Beta is made first, so alpha|beta shows the list is sorted. Replies give the count,
            // then the names.
            Directory.CreateDirectory(Path.Combine(folder, "beta"));
            Directory.CreateDirectory(Path.Combine(folder, "alpha"));
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "x");
            try
            {
                Assert.Equal("CommandGetDirectories|2|alpha|beta", TcpText("CommandGetDirectories|" + folder));
                Assert.Equal("CommandGetFiles|1|notes.txt", TcpText("CommandGetFiles|" + folder));
                // The drive list holds the root "/".
                Assert.Contains("/", TcpText("CommandGetDrives").Split('|').Skip(1));
                Assert.Contains(Process.GetCurrentProcess().ProcessName, TcpText("CommandGetProcesses").Split('|').Skip(1));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ProcessListAnswersWhileProcessesEnd()
        {
            ManualResetEventSlim stop = new ManualResetEventSlim();
            // Starts and ends processes the whole time, so some vanish while the list is built.
            Thread churn = new Thread(() => { while (!stop.IsSet) { Process.Start("true").WaitForExit(); } });
            churn.Start();
            try
            {
                for (int i = 0; i < 10; i++)
                {
                    Assert.Contains(Process.GetCurrentProcess().ProcessName, TcpText("CommandGetProcesses").Split('|').Skip(1));
                }
            }
            finally
            {
                stop.Set();
                churn.Join();
            }
        }

        [Fact]
        public void LibrariesListTheFoldersTheirFilesName()
        {
            string libraries = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft", "Windows", "Libraries");
            Directory.CreateDirectory(libraries);
            string file = Path.Combine(libraries, "TeldaVikTest.library-ms");
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
                "<libraryDescription xmlns=\"http://schemas.microsoft.com/windows/2009/library\">\n" +
                "  <name>@shell32.dll,-34575</name>\n  <searchConnectorDescriptionList>\n" +
                "    <searchConnectorDescription><isDefaultSaveLocation>true</isDefaultSaveLocation>\n" +
                "      <simpleLocation><url>C:\\Users\\me\\Documents</url></simpleLocation></searchConnectorDescription>\n" +
                "    <searchConnectorDescription><simpleLocation><url>D:\\Shared</url></simpleLocation></searchConnectorDescription>\n" +
                "  </searchConnectorDescriptionList>\n</libraryDescription>\n");
            try
            {
                Assert.Contains("TeldaVikTest", TcpText("CommandGetLibraries").Split('|').Skip(1));
                // A library is named by its file without .library-ms. Its folders come in the
                // file's order.
                Assert.Equal("CommandLibraryFolders|2|C:\\Users\\me\\Documents|D:\\Shared", TcpText("CommandLibraryFolders|TeldaVikTest"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ZunePlaylistsAndTheirSongsAnswerOverTcp()
        {
            string playlists = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyMusic), "Playlists");
            Directory.CreateDirectory(playlists);
            string file = Path.Combine(playlists, "TeldaVikTest.zpl");
            File.WriteAllText(file, "<?zpl version=\"2.0\"?><smil><head><title>TeldaVikTest</title></head><body><seq>" +
                "<media src=\"zunemp:1\" trackTitle=\"One\" trackArtist=\"Ann\" duration=\"61\" albumTitle=\"First\" albumArtist=\"Ann\" />" +
                "<media src=\"zunemp:2\" trackTitle=\"Two\" trackArtist=\"Bob\" duration=\"62\" albumTitle=\"Second\" albumArtist=\"Bob\" />" +
                "</seq></body></smil>");
            try
            {
                // Playlist names start at the third field.
                Assert.Contains("TeldaVikTest", TcpText("CommandZuneGetPlaylists").Split('|').Skip(2));
                // Each song gives title, src, artist, duration, album and album artist.
                Assert.Equal("CommandZuneGetPlaylistSongs|2|One|zunemp:1|Ann|61|First|Ann|Two|zunemp:2|Bob|62|Second|Bob",
                    TcpText("CommandZuneGetPlaylistSongs|TeldaVikTest"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void FilesTravelOnlyWhileAPasswordIsSet()
        {
            // Without a password, sending is refused both ways.
            Assert.Equal("ErrorServerNotPasswordProtected", TcpText("SendFileToPhone|/etc/hostname"));
            Assert.Equal("ErrorServerNotPasswordProtected", TcpText("SendFileToPC|a.txt|Save|1"));

            app.SetPassword("files1");
            try
            {
                using (Phone phone = new Phone())
                {
                    // A connect with the password comes before the transfer below.
                    phone.Connect("files1");
                }
                byte[] content = Encoding.UTF8.GetBytes(new string('z', 25000));
                using (TcpClient client = new TcpClient("127.0.0.1", 61314))
                {
                    NetworkStream stream = client.GetStream();
                    // The control names the file, the mode and the byte count that follows.
                    byte[] control = Phone.Encode("SendFileToPC|phone/sent.txt|Save|" + content.Length);
                    stream.Write(control, 0, control.Length);
                    // A pause so the control and the content arrive apart.
                    System.Threading.Thread.Sleep(200);
                    stream.Write(content, 0, content.Length);
                    // Ends the send side; ReadByte then waits until the PC closes the connection.
                    client.Client.Shutdown(SocketShutdown.Send);
                    stream.ReadByte();
                }
                // Saved under the data directory by file name only, without the phone's folder.
                string saved = Path.Combine(NetworkHandler.GetDataDirectory(), "sent.txt");
                // Written in the background, so the full length is waited for.
                App.WaitUntil(() => File.Exists(saved) && new FileInfo(saved).Length == content.Length);
                // Also while another program reads it.
                using (new FileStream(saved, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    Assert.Equal(content, Phone.Tcp("SendFileToPhone|" + saved));
                }
                File.Delete(saved);
            }
            finally
            {
                app.RemovePassword();
            }
        }

        [Fact]
        public void ScreenIsSentAsJpeg()
        {
            // A single screen is a bare JPEG the size of the primary screen.
            byte[] screen = Phone.Tcp("QueryScreen|0");
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, screen.Take(2));
            Rectangle bounds = Screen.PrimaryScreen.Bounds;
            using (Bitmap image = new Bitmap(new MemoryStream(screen)))
            {
                Assert.Equal(bounds.Size, image.Size);
            }
            // Asking for screen 0 sets the bound that absolute mouse moves use.
            Assert.Equal(bounds, ScreenHandler.CurrentScreenBound);

            byte[] stamped = Phone.Tcp("QueryScreenWithTimestamp|0");
            int jpeg = Enumerable.Range(0, stamped.Length - 1).First(i => stamped[i] == 0xFF && stamped[i + 1] == 0xD8);
            // The text before the JPEG start is the timestamp.
            Assert.Matches("^1\\d\\d:\\d\\d:\\d\\d [AP]M$", Phone.Decode(stamped, jpeg));

            using (TcpClient client = new TcpClient("127.0.0.1", 61314))
            {
                NetworkStream stream = client.GetStream();
                byte[] control = Phone.Encode("StreamScreen|0");
                stream.Write(control, 0, control.Length);
                for (int frame = 0; frame < 2; frame++)
                {
                    // Each request gets one frame: a header with the length and 1 in byte 4, then
                    // the JPEG.
                    byte[] header = ReadExactly(stream, NetworkHandlerCommon.SCREEN_HEADER_LENGTH);
                    uint length = NetworkHandlerCommon.ReadLength(header);
                    Assert.Equal(1, header[4]);
                    byte[] body = ReadExactly(stream, (int)length);
                    Assert.Equal(new byte[] { 0xFF, 0xD8 }, body.Take(2));
                    // Sent again to ask for the next frame.
                    stream.Write(control, 0, control.Length);
                }
            }
            // Restored for the mouse tests.
            ScreenHandler.CurrentScreenBound = new Rectangle(0, 0, 65535, 65535);
        }

        /// <summary>
        /// Read may return less than asked, so this loops. A Read of 0 means the stream ended and
        /// fails the test.
        /// </summary>
        public static byte[] ReadExactly(NetworkStream stream, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int part = stream.Read(buffer, read, count - read);
                Assert.True(part > 0, "the stream ended early");
                read += part;
            }
            return buffer;
        }

        [Fact]
        public void PathsSplitOnEitherSeparator()
        {
            // Either separator splits, and a trailing one is dropped before the last part is
            // taken.
            Assert.Equal("C:\\Program Files\\App", CommandHandler.GetParentDirectory("C:\\Program Files\\App\\app.exe"));
            Assert.Equal("/home/me", CommandHandler.GetParentDirectory("/home/me/music/"));
            Assert.Equal("app.exe", CommandHandler.ExtractFileOrDirectoryName("C:/Program Files/App/app.exe"));
            Assert.Equal("music", CommandHandler.ExtractFileOrDirectoryName("/home/me/music/"));
            Assert.Equal("C:\\Music\\list", CommandHandler.RemoveExtension("C:\\Music\\list.zpl"));
            // A dot in a folder name or at the start of a file name is no extension.
            Assert.Equal("C:\\my.folder\\list", CommandHandler.RemoveExtension("C:\\my.folder\\list"));
            Assert.Equal("/home/me/.profile", CommandHandler.RemoveExtension("/home/me/.profile"));
        }
    }
}
