using System;
using System.Runtime.InteropServices;

namespace TeldaVik
{
    /// <summary>
    /// Shutdown, restart, logout, hibernate and sleep through Windows' own programs; the monitor
    /// through SC_MONITORPOWER.
    /// </summary>
    class PowerHandler
    {
        #region external functions
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SendMessageW(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
        #endregion

        private static readonly IntPtr HWND_BROADCAST = (IntPtr)0xFFFF;
        private const uint WM_SYSCOMMAND = 0x0112;
        private const int SC_MONITORPOWER = 0xF170;
        private const int MONITOR_ON = -1;
        private const int MONITOR_OFF = 2;

        public static void Shutdown(int seconds)
        {
            MainForm.LaunchCommand("shutdown.exe", "/s /t " + seconds, true);
        }

        public static void Restart()
        {
            MainForm.LaunchCommand("shutdown.exe", "/r /t 0", true);
        }

        public static void Logout()
        {
            MainForm.LaunchCommand("shutdown.exe", "/l");
        }

        public static void Hibernate()
        {
            MainForm.LaunchCommand("shutdown.exe", "/h", true);
        }

        public static void Sleep()
        {
            MainForm.LaunchCommand("rundll32.exe", "powrprof.dll,SetSuspendState 0,1,0", true);
        }

        public static void MonitorOff()
        {
            SendMessageW(HWND_BROADCAST, WM_SYSCOMMAND, (IntPtr)SC_MONITORPOWER, (IntPtr)MONITOR_OFF);
        }

        public static void MonitorOn()
        {
            SendMessageW(HWND_BROADCAST, WM_SYSCOMMAND, (IntPtr)SC_MONITORPOWER, (IntPtr)MONITOR_ON);
        }
    }
}
