// Stand-in for Internet Explorer (SHDocVw.InternetExplorer), a host program that this machine
// does not have: it only says on standard error what it is asked.
using System;

namespace SHDocVw
{
	public class InternetExplorer : IWebBrowser2
	{
		private bool visible;
		private bool fullScreen;

		public int HWND
		{
			get { return 0; }
		}

		public bool Visible
		{
			get { return visible; }
			set { visible = value; Console.Error.WriteLine("InternetExplorer: Visible=" + value); }
		}

		public bool FullScreen
		{
			get { return fullScreen; }
			set { fullScreen = value; Console.Error.WriteLine("InternetExplorer: FullScreen=" + value); }
		}

		public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			Console.Error.WriteLine("InternetExplorer: Navigate " + URL);
		}

		public void Refresh2(ref object Level)
		{
			Console.Error.WriteLine("InternetExplorer: Refresh2 " + Level);
		}

		public void Navigate2(ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			Console.Error.WriteLine("InternetExplorer: Navigate2 " + URL);
		}
	}
}
