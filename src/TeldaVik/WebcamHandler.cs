using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Globalization;
using System.Security;
using System.Security.Permissions;

namespace TeldaVik
{
	/// <summary>
	/// This is not a thread safe class and must be device capture of one device.
	/// </summary>
	public class WebcamHandler
	{
		private delegate void InitializeWebcamDelegate();

		/// <summary>
		/// Timer interval in milliseconds. QueryCapturedFrame sleeps longer than this.
		/// </summary>
		private const int CAPTURE_INTERVAL = 800;
		public int DeviceNumber { get; set; }

		private const int FRAMERATE = 4; 

		//fixed width and height since scaling and keeping aspect ratio is little bit painful 
		//according to new cellphone size statistics, 640x480 seems to best fit all devices
		private const int VIDEOWIDTH = 640; 
		private const int VIDEOHEIGHT = 480; 
		
		private System.Windows.Forms.Timer captureTimer;
		private bool initialized = false;
		private Bitmap bitmap = null;
		private Capture capture = null;

		/// <summary>
		/// Grab an image from the webcam
		/// </summary>
		/// <returns>webcam's capture if it succeeds, null otherwise</returns>
		public Bitmap CaptureFrame()
		{
			// With no capture device, this returns whatever bitmap was stored last, which may be
			// null.
			if (capture != null)
			{
				// The same lock is taken in QueryCapturedFrame, so a frame is never cloned while
				// it is being replaced.
				lock (this)
				{
					try
					{
						IntPtr unManagedBitmap = capture.GetBitMap();
						// This Bitmap constructor wraps the unmanaged buffer using the device
						// stride instead of copying the pixels.
						bitmap = new Bitmap(capture.Width, capture.Height, capture.Stride, PixelFormat.Format24bppRgb, unManagedBitmap);
						bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone); //fix the weird inverse capture
					}
					catch (Exception ex)
					{
						LogHandler.WriteLine(ex);
						bitmap = null;
					}
				}
			}
			return bitmap;
		}

		/// <summary>
		/// Creates the capture timer
		/// </summary>
		public WebcamHandler()
		{
			// A Windows Forms timer raises Tick on the thread that created it, so it needs that
			// thread's message loop.
			captureTimer = new System.Windows.Forms.Timer();
			captureTimer.Interval = CAPTURE_INTERVAL;
			captureTimer.Tick += new EventHandler(captureTimer_Tick);
		}

		/// <summary>
		/// Starts capturing from the selected device and starts the capture timer, once.
		/// </summary>
		public void InitializeIfNeeded()
		{
			if (!initialized)
			{
				LogHandler.WriteLine("Initializing webcam handler");
				// Set before the device is opened, so if Capture throws, later calls do not retry
				// until Deinitialize resets the flag.
				initialized = true;
				capture = new Capture(DeviceNumber, FRAMERATE, VIDEOWIDTH, VIDEOHEIGHT);
				capture.Start();
				captureTimer.Enabled = true;
				captureTimer.Start();
			}
		}

		/// <summary>
		/// Disposed the video capture
		/// </summary>
		public void Deinitialize() 
		{
			if (initialized)
			{
				initialized = false;
				captureTimer.Stop();
			}
			
			// The device is released even if initialization never completed.
			if (capture != null)
			{
				capture.Dispose();
				capture = null;
			}
		}

		void captureTimer_Tick(object sender, EventArgs e)
		{
			try
			{
				Bitmap capturedBitmap = CaptureFrame();
				if (capturedBitmap != null)
				{
					// 12-hour time in invariant culture, so the AM/PM text does not depend on the
					// machine locale.
					Program.mainForm.UpdateWebcamStatus("Captured at " + DateTime.Now.ToString("hh:mm:ss tt", DateTimeFormatInfo.InvariantInfo), capturedBitmap);
				}
				else
				{
					LogHandler.WriteLine("Could not capture Webcam frame");
				}
			}
			catch (Exception ex)
			{
				LogHandler.WriteLine(ex);
			}

		}

		public MemoryStream QueryCapturedFrame()
		{
			MemoryStream returnValue = new MemoryStream();
			Bitmap cloneBitmap = null;

			// Invoke blocks until InitializeWebcam has run on the UI thread. The 1000 ms sleep is
			// longer than the 800 ms tick, so at least one tick can store a frame first.
			if (!Program.mainForm.WebcamePreviewStarted)
			{
				try
				{
					//This is dangerous since it is synchronous in order to resolve cross threading invalid operation
					Program.mainForm.Invoke(new InitializeWebcamDelegate(Program.mainForm.InitializeWebcam));
					Thread.Sleep(1000); //let the viddeo device catch up... skip the first black frame which should arrive in rougly 800ms 
					//since the capture interval is 800 and I'm not sure if this operation
					//will be atomic and if a black frame will arrive in between.
				}
				catch (Exception ex)
				{
					LogHandler.WriteLine(ex);
				}
			}

			lock (this)
			{
				if (bitmap != null)
				{
					LogHandler.WriteLineVerbose("QueryCapturedFrame: Saving last capture to cached bitmap");
					// Clone under the lock, then flip and encode outside it, so the timer is not
					// held up by JPEG encoding.
					cloneBitmap = (Bitmap)bitmap.Clone();
				}
			}
			
			if (cloneBitmap != null)
			{
				cloneBitmap.RotateFlip(RotateFlipType.RotateNoneFlipX);
				cloneBitmap.Save(returnValue, ImageFormat.Jpeg);
				cloneBitmap.Dispose();
			}
			else
			{
				LogHandler.WriteLine("QueryCapturedFrame: Cached bitmap is null");
			}

			// The stream is positioned at its end, and it is empty when no frame has been cached
			// yet.
			return returnValue;
		}

		public static void Stop()
		{
			// Stop is static and acts through the main form, not through a particular handler
			// instance.
			if (Program.mainForm.WebcamePreviewStarted)
			{
				try
				{
					//This is dangerous since it is synchronous in order to resolve cross threading invalid operation
					Program.mainForm.Invoke(new InitializeWebcamDelegate(Program.mainForm.DeinitializeWebcam));
				}
				catch (Exception ex)
				{
					LogHandler.WriteLine(ex);
				}
			}
		}

		public List<string> EnumerateDevices()
		{
			return Capture.EnumerateDevices();
		}
	}
}
