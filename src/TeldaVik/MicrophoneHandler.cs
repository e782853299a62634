using System;
using TeldaVikClient.Utilities;

namespace TeldaVik
{
    class MicrophoneHandler
    {
        public static int DeviceNumber { get; set; }

        public static System.Collections.Generic.List<string> EnumerateDevices()
        {
            throw new NotImplementedException();
        }

        public void StartStreaming(System.Net.Sockets.NetworkStream networkStream, string text)
        {
            throw new NotImplementedException();
        }

        public void StopCurrentStreaming()
        {
            throw new NotImplementedException();
        }
    }
}
