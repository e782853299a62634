using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using TeldaVik;
using TeldaVikClient.Utilities;
using Xunit;

namespace TeldaVik.Tests
{
    /// <summary>The Webcam and Microphone tabs and their TCP streams, on the camera and winmm stand-ins.</summary>
    [Collection("App")]
    public class MediaStreamTests
    {
        private readonly App app;

        public MediaStreamTests(App app)
        {
            this.app = app;
        }

        /// <summary>Red top left, green top right, blue bottom left, white bottom right.</summary>
        private static void AssertUpright(byte[] jpeg)
        {
            // Each corner is sampled 20 px inside the 640x480 frame, with loose thresholds to
            // allow for JPEG loss. A flipped or mirrored frame swaps the colours and fails.
            using (Bitmap image = new Bitmap(new MemoryStream(jpeg)))
            {
                Assert.Equal(new Size(640, 480), image.Size);
                Func<int, int, Color> at = (x, y) => image.GetPixel(x, y);
                Assert.True(at(20, 20).R > 200 && at(20, 20).G < 60 && at(20, 20).B < 60, "top left is not red: " + at(20, 20));
                Assert.True(at(620, 20).G > 200 && at(620, 20).R < 60, "top right is not green: " + at(620, 20));
                Assert.True(at(20, 460).B > 200 && at(20, 460).R < 60, "bottom left is not blue: " + at(20, 460));
                Assert.True(at(620, 460).R > 200 && at(620, 460).G > 200 && at(620, 460).B > 200, "bottom right is not white: " + at(620, 460));
            }
        }

        [Fact]
        public void WebcamPreviewAndQueryWebcamSendTheLatestFrameUpright()
        {
            Assert.Equal(new object[] { "Stand-in Camera" }, app.UI(() => app.Field<ComboBox>("cbWebcam").Items.Cast<object>().ToArray()));
            app.Call("btTestWebcam_Click", null, EventArgs.Empty);
            App.WaitUntil(() => app.UI(() => app.Field<Label>("lbWebcamStatus").Text).StartsWith("Captured at "));
            Assert.NotNull(app.UI(() => app.Form.pictureBoxWebcam.Image));
            app.Call("btTestWebcamStop_Click", null, EventArgs.Empty);
            Assert.False(app.Form.WebcamePreviewStarted);

            byte[] answer = Phone.Tcp("QueryWebcam");
            // The JPEG begins at its FF D8 start marker, and the bytes before it hold the capture
            // time. The range stops one short of the end so that i + 1 stays in bounds.
            int jpeg = Enumerable.Range(0, answer.Length - 1).First(i => answer[i] == 0xFF && answer[i + 1] == 0xD8);
            Assert.Matches("^\\d\\d:\\d\\d:\\d\\d [AP]M$", Phone.Decode(answer, jpeg));
            AssertUpright(answer.Skip(jpeg).ToArray());
            // QueryWebcam leaves the preview running, so the phone's WebcamStop control is what
            // ends it here.
            Assert.True(app.Form.WebcamePreviewStarted);

            using (Phone phone = new Phone())
            {
                phone.Send(App.Machine + "|Control|" + (int)NetworkHandlerCommon.Control.WebcamStop);
            }
            App.WaitUntil(() => !app.Form.WebcamePreviewStarted);
        }

        [Fact]
        public void StreamWebcamSendsFramesWhileThePhoneAnswers()
        {
            using (TcpClient client = new TcpClient("127.0.0.1", 61314))
            {
                NetworkStream stream = client.GetStream();
                byte[] control = Phone.Encode("StreamWebcam");
                stream.Write(control, 0, control.Length);
                byte[] previous = null;
                // Each further frame is requested by sending StreamWebcam again after one has been
                // read.
                for (int frame = 0; frame < 3; frame++)
                {
                    byte[] header = ControlsTests.ReadExactly(stream, NetworkHandlerCommon.WEBCAM_HEADER_LENGTH);
                    // Header bytes 4 to 14 hold the 11-character capture time, and ReadLength
                    // gives the body length.
                    Assert.Matches("^\\d\\d:\\d\\d:\\d\\d [AP]M$", Encoding.UTF8.GetString(header, 4, 11));
                    byte[] body = ControlsTests.ReadExactly(stream, (int)NetworkHandlerCommon.ReadLength(header));
                    AssertUpright(body);
                    if (frame == 2)
                    {
                        Assert.NotEqual(previous, body);
                    }
                    previous = body;
                    // The third frame is taken at least a second after the second one and must
                    // differ from it.
                    Thread.Sleep(frame == 1 ? 1000 : 0);
                    stream.Write(control, 0, control.Length);
                }
                byte[] stop = Phone.Encode("Done");
                // The last request in the loop asked for one more frame. Its header is read before
                // Done ends the stream.
                ControlsTests.ReadExactly(stream, NetworkHandlerCommon.WEBCAM_HEADER_LENGTH);
                stream.Write(stop, 0, stop.Length);
            }
            App.WaitUntil(() => !app.Form.WebcamePreviewStarted);
        }

        [Fact]
        public void MicrophoneStreamsTheToneAtTheAskedRateUntilStopped()
        {
            Assert.Equal(new object[] { "Stand-in Microphone" }, app.UI(() => app.Field<ComboBox>("cbMicrophone").Items.Cast<object>().ToArray()));
            using (TcpClient client = new TcpClient("127.0.0.1", 61314))
            {
                NetworkStream stream = client.GetStream();
                byte[] control = Phone.Encode("StreamMicrophone|16000");
                stream.Write(control, 0, control.Length);
                // At 16000 Hz with 16-bit samples, 32000 bytes make one second. The first 3200
                // bytes (0.1 s) are dropped so timing starts on a running stream.
                ControlsTests.ReadExactly(stream, 3200);
                DateTime start = DateTime.Now;
                byte[] pcm = ControlsTests.ReadExactly(stream, 16000);
                double seconds = (DateTime.Now - start).TotalSeconds;
                // 16000 bytes are 0.5 s of audio. Arriving in 0.3 to 2.0 s shows real-time pacing.
                Assert.InRange(seconds, 0.3, 2.0);

                short[] samples = Enumerable.Range(0, pcm.Length / 2).Select(i => BitConverter.ToInt16(pcm, i * 2)).ToArray();
                int crossings = Enumerable.Range(1, samples.Length - 1).Count(i => (samples[i - 1] < 0) != (samples[i] < 0));
                // Each cycle crosses zero twice. So 400 to 480 crossings in 0.5 s means a tone of
                // about 400 to 480 Hz.
                Assert.InRange(crossings, 400, 480);
                // A peak near 16384 is about half of 32767, which the level meter shows as 50.
                Assert.InRange(samples.Max(), 15000, 17000);
                App.WaitUntil(() => app.UI(() => app.Field<ProgressBar>("progressBarMicrophone").Value) == 50);
                Assert.Equal("Streaming at 16000 Hz", app.UI(() => app.Field<Label>("lbMicrophoneStatus").Text));

                // Exit stops the stream through NetworkHandler.Stop, which tells the microphone.
                object networkHandler = app.Field<object>("networkHandler");
                object microphone = networkHandler.GetType().GetField("microphoneHandler", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(networkHandler);
                ((MicrophoneHandler)microphone).StopCurrentStreaming();
                // If the stream never closes, the timeout makes Read throw instead of hanging.
                // Read returning 0 means the app closed the connection.
                client.ReceiveTimeout = 5000;
                byte[] rest = new byte[4096];
                while (stream.Read(rest, 0, rest.Length) > 0)
                {
                }
            }
            App.WaitUntil(() => app.UI(() => app.Field<Label>("lbMicrophoneStatus").Text) == "Stopped");
            Assert.Equal(0, app.UI(() => app.Field<ProgressBar>("progressBarMicrophone").Value));
        }

        [Fact]
        public void MicrophoneStreamEndsWhenThePhoneCloses()
        {
            using (TcpClient client = new TcpClient("127.0.0.1", 61314))
            {
                NetworkStream stream = client.GetStream();
                byte[] control = Phone.Encode("StreamMicrophone|8000");
                stream.Write(control, 0, control.Length);
                // 1600 bytes are 0.1 s at 8000 Hz. Leaving the using block then closes the
                // connection from the phone side.
                ControlsTests.ReadExactly(stream, 1600);
                App.WaitUntil(() => app.UI(() => app.Field<Label>("lbMicrophoneStatus").Text) == "Streaming at 8000 Hz");
            }
            App.WaitUntil(() => app.UI(() => app.Field<Label>("lbMicrophoneStatus").Text) == "Stopped");
        }

        [Fact]
        public void DisabledWebcamAndMicrophoneHideTheirTabsAndSendNothing()
        {
            TabControl tabs = app.Field<TabControl>("tabControl1");
            TabPage[] pages = app.UI(() => tabs.TabPages.Cast<TabPage>().ToArray());
            // The Initialize calls below change the tabs, the disabled flags and possibly the
            // handler. The finally block puts all of them back.
            WebcamHandler webcam = app.Form.webcamHandler;
            using (Microsoft.Win32.RegistryKey key = App.Key())
            {
                key.SetValue("Webcam", "Disable");
                key.SetValue("Microphone", "Disable");
                try
                {
                    app.Call("InitializeWebcamTab", key);
                    app.Call("InitializeMicrophoneTab", key);
                    Assert.False(app.UI(() => tabs.TabPages.ContainsKey("tabWebcam") || tabs.TabPages.ContainsKey("tabMicrophone")));
                    // With the feature disabled, each connection ends with no bytes sent.
                    Assert.Empty(Phone.Tcp("QueryWebcam"));
                    Assert.Empty(Phone.Tcp("StreamWebcam"));
                    Assert.Empty(Phone.Tcp("StreamMicrophone|16000"));
                }
                finally
                {
                    key.DeleteValue("Webcam");
                    key.DeleteValue("Microphone");
                    app.UI(() =>
                    {
                        tabs.TabPages.Clear();
                        tabs.TabPages.AddRange(pages);
                    });
                    app.Form.WebcamDisabled = false;
                    app.Form.MicrophoneDisabled = false;
                    app.Form.webcamHandler = webcam;
                }
            }
        }

        [Fact]
        public void LevelIsThePeakOfTheSamplesInPercent()
        {
            byte[] pcm = new byte[8];
            BitConverter.GetBytes((short)1000).CopyTo(pcm, 0);
            BitConverter.GetBytes((short)-16384).CopyTo(pcm, 2);
            BitConverter.GetBytes((short)300).CopyTo(pcm, 4);
            BitConverter.GetBytes((short)-32767).CopyTo(pcm, 6);
            // The level is the peak absolute sample within the given byte count, in percent of
            // 32767. For 6 bytes the peak is 16384, giving 50. For 8 bytes it is 32767, giving
            // 100. For 3 bytes only the first whole sample, 1000, counts, giving 3. No bytes give
            // 0.
            Assert.Equal(50, MicrophoneHandler.Level(pcm, 6));
            Assert.Equal(100, MicrophoneHandler.Level(pcm, 8));
            Assert.Equal(3, MicrophoneHandler.Level(pcm, 1 + 2));
            Assert.Equal(0, MicrophoneHandler.Level(pcm, 0));
        }
    }
}
