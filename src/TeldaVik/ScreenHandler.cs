using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Imaging;
using System.Management;
namespace TeldaVik
{
	/// <summary>
	/// This is not a thread safe class is not designed to do large amount of concurrent captures.
	/// It should be created only once and subseqent captures should use the screen grapics
	/// </summary>
	class ScreenHandler
	{
		public static ImageCodecInfo CodecInfo = null;
		public static EncoderParameters CodecParams = null;
		/// <summary>
		/// Holds a 65535 x 65535 area at the origin until the first CaptureScreen replaces it.
		/// </summary>
		public static Rectangle CurrentScreenBound = new Rectangle(0, 0, 65535, 65535);
		
		private static Graphics g;
		private static Bitmap bmp = null;

		public ScreenHandler(Graphics graphics)
		{
			// Kept statically for every later capture, which creates its Bitmap from this
			// Graphics. CaptureScreen locks on CodecParams, so it throws until a ScreenHandler has
			// been constructed.
			g = graphics;

			ImageCodecInfo[] codecs =  ImageCodecInfo.GetImageEncoders();
			foreach (ImageCodecInfo encoder in codecs)
			{
				if (encoder.MimeType.Equals("image/jpeg"))
				{
					ScreenHandler.CodecInfo = encoder; 
					break;
				}
			}
			CodecParams = new EncoderParameters(1);		
			// JPEG quality on the 0 to 100 scale.
			CodecParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 80L);
		}

		/// <summary>
		/// fixes broken rendering of bounds for multimonitor setups.
		/// capturing programs use the actual display resolution and crops it to the current rendering resolution. 
		/// we need to do the same for the captures to work correctly.
		/// </summary>
		private static Rectangle FixScreenBounds(Rectangle oldScreenBounds)
		{
			Rectangle newScreenBounds = new Rectangle(oldScreenBounds.Location, oldScreenBounds.Size);
			
			try
			{
				ManagementScope scope = new ManagementScope();
				ObjectQuery query = new ObjectQuery("select * from Win32_VideoController");
				using ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);
				using ManagementObjectCollection videoControllers = searcher.Get();

				foreach (ManagementObject obj in videoControllers)
				{
					//CurrentVerticalResolution was used since it can detect windows 7 mode changes during runtime.
					//CurrentHorizontalResolution can be used as well.
					if (obj["CurrentHorizontalResolution"] != null && obj["CurrentVerticalResolution"] != null)
					{
						// Only the first controller that reports both values is used. Only the
						// size is replaced, so the location stays that of the passed bounds.
						newScreenBounds.Width = Int32.Parse(obj["CurrentHorizontalResolution"].ToString());
						newScreenBounds.Height = Int32.Parse(obj["CurrentVerticalResolution"].ToString());
						break;
					}
				}
			}
			catch
			{
			    //it is unexpected to fail here.
				//however not a catastrophic problem so ignoring for now.
			}
						
			// Any WMI or parse failure leaves the bounds returned exactly as passed in.
			return newScreenBounds;
		}

		/// <summary>
		/// Captures the whole screen. 
		/// </summary> 
		public static MemoryStream CaptureScreen(int screenIndex, out int screenCount)
		{
			MemoryStream tmpBuf = new MemoryStream();
			Screen[] allScreens = Screen.AllScreens;
			screenCount = allScreens.Length;
			
			if (screenCount > 0)
			{
				// An index past the end falls back to the first screen in AllScreens.
				if (screenIndex >= screenCount)
				{
					screenIndex = 0;
				}

				Rectangle apparentOriginalScreenBound = allScreens[screenIndex].Bounds;
				
				//copy it to avoid passing by reference be reused later in pointer handler
				Rectangle screenBound = new Rectangle(apparentOriginalScreenBound.Location, apparentOriginalScreenBound.Size);
				// With more than one screen, the reported bounds are used unchanged, because the
				// controller query is not tied to a particular screen.
				if (screenCount == 1)
				{
					screenBound = FixScreenBounds(apparentOriginalScreenBound); 
				}
				//failure to fix the bounds may result in sending a bugged screen if some applications like Media player classic is running
				//ensure that it still knows where the captured screen is, so that it can normalize the mouse pointer
				ScreenHandler.CurrentScreenBound = screenBound;
				
				// Serialises captures on the shared static bmp and codec parameters.
				lock (CodecParams)
				{
					bmp = new Bitmap(screenBound.Width, screenBound.Height, g);
					using (Graphics memoryGraphics = Graphics.FromImage(bmp))
					{
						memoryGraphics.CopyFromScreen(screenBound.X, screenBound.Y, 0, 0, screenBound.Size);
					}
					bmp.Save(tmpBuf, CodecInfo, CodecParams);
					bmp.Dispose();
				}
			}
			// Save leaves the stream positioned at its end, so callers must rewind before reading.
			// With no screens, the stream is empty.
			return tmpBuf;
		}
	}
}
