using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using NAudio.Wave;

namespace TeldaVik
{
    /// <summary>
    /// Streams the chosen microphone to a phone as 16-bit mono PCM at the rate the phone asks,
    /// until the phone goes away or streaming is stopped.
    /// </summary>
    class MicrophoneHandler
    {
        private delegate void UpdateMicrophoneLevelDelegate(int percent);
        private delegate void UpdateMicrophoneStatusDelegate(string status);

        /// <summary>The device chosen on the Microphone tab.</summary>
        public static int DeviceNumber { get; set; }

        private NetworkStream networkStream;
        private readonly ManualResetEvent stopped = new ManualResetEvent(false);

        public static List<string> EnumerateDevices()
        {
            List<string> devices = new List<string>();
            for (int i = 0; i < WaveIn.DeviceCount; i++)
            {
                devices.Add(WaveIn.GetCapabilities(i).ProductName);
            }
            return devices;
        }

        /// <summary>
        /// Records and sends until the phone goes away or StopCurrentStreaming is called; text is
        /// the sample rate that the phone wants.
        /// </summary>
        public void StartStreaming(NetworkStream networkStream, string text)
        {
            int sampleRate = int.Parse(text);
            this.networkStream = networkStream;
            stopped.Reset();

            using (WaveIn waveIn = new WaveIn(WaveCallbackInfo.FunctionCallback()))
            {
                waveIn.DeviceNumber = DeviceNumber;
                waveIn.WaveFormat = new WaveFormat(sampleRate, 16, 1);
                waveIn.DataAvailable += OnDataAvailable;
                waveIn.RecordingStopped += (sender, e) => stopped.Set();

                LogHandler.WriteLine("Streaming microphone at " + sampleRate + " Hz");
                UpdateStatus("Streaming at " + sampleRate + " Hz");
                waveIn.StartRecording();
                stopped.WaitOne();
                waveIn.StopRecording();
            }

            LogHandler.WriteLine("Stopped streaming microphone");
            UpdateLevel(0);
            UpdateStatus("Stopped");
        }

        public void StopCurrentStreaming()
        {
            stopped.Set();
        }

        private void OnDataAvailable(object sender, WaveInEventArgs e)
        {
            if (stopped.WaitOne(0))
            {
                return;
            }
            try
            {
                networkStream.Write(e.Buffer, 0, e.BytesRecorded);
                UpdateLevel(Level(e.Buffer, e.BytesRecorded));
            }
            catch (Exception ex)
            {
                LogHandler.WriteLineVerbose("Phone stopped receiving microphone: " + ex.Message);
                stopped.Set();
            }
        }

        /// <summary>The peak of 16-bit little-endian samples, in percent of full scale.</summary>
        public static int Level(byte[] buffer, int count)
        {
            int peak = 0;
            for (int i = 0; i + 1 < count; i += 2)
            {
                peak = Math.Max(peak, Math.Abs((int)BitConverter.ToInt16(buffer, i)));
            }
            return Math.Min(100, peak * 100 / 32767);
        }

        private static void UpdateLevel(int percent)
        {
            try
            {
                Program.mainForm.BeginInvoke(new UpdateMicrophoneLevelDelegate(Program.mainForm.UpdateMicrophoneLevel), percent);
            }
            catch (Exception ex)
            {
                LogHandler.WriteLine(ex);
            }
        }

        private static void UpdateStatus(string status)
        {
            try
            {
                Program.mainForm.BeginInvoke(new UpdateMicrophoneStatusDelegate(Program.mainForm.UpdateMicrophoneStatus), status);
            }
            catch (Exception ex)
            {
                LogHandler.WriteLine(ex);
            }
        }
    }
}
