// Stand-in for the DirectShow sample-grabber capture of a webcam, a device this machine does not
// have. Its one device delivers, at the frame rate asked, frames of the size asked in the layout
// a sample grabber gives for RGB: blue, green, red, rows bottom-up. Each pixel takes four bytes
// (the fourth unused), since this machine's GDI+ (libgdiplus) reads memory that is handed to a
// Format24bppRgb bitmap as four bytes a pixel. The picture is a test card whose four quarters
// differ (red top left, green top right, blue bottom left, white bottom right) with a black bar
// that moves from frame to frame.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace TeldaVik
{
    class Capture : IDisposable
    {
        public int Width { get; private set; }
        public int Height { get; private set; }
        public int Stride { get; private set; }

        private const int BYTES_PER_PIXEL = 4;
        private readonly int framerate;
        private readonly byte[] frame;
        private readonly object frameLock = new object();
        private IntPtr handedOut = IntPtr.Zero;
        private Thread thread;
        private volatile bool running;
        private int frameNumber;

        public static List<string> EnumerateDevices()
        {
            return new List<string> { "Stand-in Camera" };
        }

        public Capture(int device, int framerate, int width, int height)
        {
            if (device != 0)
            {
                throw new ArgumentOutOfRangeException("device", "No such video device: " + device);
            }
            this.framerate = Math.Max(1, framerate);
            Width = width;
            Height = height;
            Stride = width * BYTES_PER_PIXEL;
            frame = new byte[Stride * height];
            Draw();
        }

        public void Start()
        {
            running = true;
            thread = new Thread(() =>
            {
                while (running)
                {
                    Thread.Sleep(1000 / framerate);
                    frameNumber++;
                    Draw();
                }
            });
            thread.IsBackground = true;
            thread.Name = "Stand-in camera";
            thread.Start();
        }

        private void Draw()
        {
            int bar = (frameNumber * 16) % Width;
            lock (frameLock)
            {
                for (int y = 0; y < Height; y++)
                {
                    // Rows are stored bottom-up: picture row y is at memory row Height - 1 - y.
                    int row = (Height - 1 - y) * Stride;
                    for (int x = 0; x < Width; x++)
                    {
                        byte blue, green, red;
                        if (x >= bar && x < bar + 8 && y > Height / 3 && y < Height * 2 / 3)
                        {
                            blue = green = red = 0;
                        }
                        else if (y < Height / 2)
                        {
                            blue = 0;
                            green = x < Width / 2 ? (byte)0 : (byte)255;
                            red = x < Width / 2 ? (byte)255 : (byte)0;
                        }
                        else
                        {
                            blue = 255;
                            green = red = x < Width / 2 ? (byte)0 : (byte)255;
                        }
                        frame[row + x * BYTES_PER_PIXEL] = blue;
                        frame[row + x * BYTES_PER_PIXEL + 1] = green;
                        frame[row + x * BYTES_PER_PIXEL + 2] = red;
                    }
                }
            }
        }

        /// <summary>
        /// A copy of the latest frame. The memory is kept for the life of the process, since the
        /// bitmap made over it may outlive this capture.
        /// </summary>
        public IntPtr GetBitMap()
        {
            lock (frameLock)
            {
                if (handedOut == IntPtr.Zero)
                {
                    handedOut = Marshal.AllocHGlobal(frame.Length);
                }
                Marshal.Copy(frame, 0, handedOut, frame.Length);
            }
            return handedOut;
        }

        public void Dispose()
        {
            running = false;
        }
    }
}
