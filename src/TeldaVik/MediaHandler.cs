using System;
using System.Runtime.InteropServices;

namespace TeldaVik
{
    /// <summary>
    /// Volume and media keys go through the keyboard; the other media commands go as
    /// WM_APPCOMMAND to the foreground window.
    /// </summary>
    class MediaHandler
    {
        #region external functions
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SendMessageW(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
        #endregion

        private const ushort VK_VOLUME_MUTE = 0xAD;
        private const ushort VK_VOLUME_DOWN = 0xAE;
        private const ushort VK_VOLUME_UP = 0xAF;
        private const ushort VK_MEDIA_NEXT_TRACK = 0xB0;
        private const ushort VK_MEDIA_PREV_TRACK = 0xB1;
        private const ushort VK_MEDIA_STOP = 0xB2;
        private const ushort VK_MEDIA_PLAY_PAUSE = 0xB3;

        private const uint WM_APPCOMMAND = 0x0319;
        private const int APPCOMMAND_MEDIA_PLAY = 46;
        private const int APPCOMMAND_MEDIA_PAUSE = 47;
        private const int APPCOMMAND_MEDIA_RECORD = 48;
        private const int APPCOMMAND_MEDIA_FAST_FORWARD = 49;
        private const int APPCOMMAND_MEDIA_REWIND = 50;
        private const int APPCOMMAND_MEDIA_CHANNEL_UP = 51;
        private const int APPCOMMAND_MEDIA_CHANNEL_DOWN = 52;

        private static void Key(ushort virtualKey)
        {
            KeyboardHandler.KeyStrokes(0, virtualKey, 0, 0);
        }

        private static void AppCommand(int command)
        {
            IntPtr window = GetForegroundWindow();
            SendMessageW(window, WM_APPCOMMAND, window, (IntPtr)(command << 16));
        }

        public static void SoundMute() { Key(VK_VOLUME_MUTE); }
        public static void SoundDecrease() { Key(VK_VOLUME_DOWN); }
        public static void SoundIncrease() { Key(VK_VOLUME_UP); }
        public static void MediaNextTrack() { Key(VK_MEDIA_NEXT_TRACK); }
        public static void MediaPreviousTrack() { Key(VK_MEDIA_PREV_TRACK); }
        public static void MediaStop() { Key(VK_MEDIA_STOP); }
        public static void MediaPlayPause() { Key(VK_MEDIA_PLAY_PAUSE); }
        public static void MediaPlay() { AppCommand(APPCOMMAND_MEDIA_PLAY); }
        public static void MediaPause() { AppCommand(APPCOMMAND_MEDIA_PAUSE); }
        public static void MediaRecord() { AppCommand(APPCOMMAND_MEDIA_RECORD); }
        public static void MediaFastForward() { AppCommand(APPCOMMAND_MEDIA_FAST_FORWARD); }
        public static void MediaRewind() { AppCommand(APPCOMMAND_MEDIA_REWIND); }
        public static void MediaChannelUp() { AppCommand(APPCOMMAND_MEDIA_CHANNEL_UP); }
        public static void MediaChannelDown() { AppCommand(APPCOMMAND_MEDIA_CHANNEL_DOWN); }
    }
}
