// Stand-in for the DirectShow sample-grabber capture of a webcam, a device this machine does
// not have.
using System;
using System.Collections.Generic;

namespace TeldaVik
{
    class Capture : IDisposable
    {
        public int Width { get; private set; }
        public int Height { get; private set; }
        public int Stride { get; private set; }

        public static List<string> EnumerateDevices()
        {
            throw new NotImplementedException();
        }

        public Capture(int device, int framerate, int width, int height)
        {
            throw new NotImplementedException();
        }

        public void Start()
        {
            throw new NotImplementedException();
        }

        public IntPtr GetBitMap()
        {
            throw new NotImplementedException();
        }

        public void Dispose()
        {
        }
    }
}
