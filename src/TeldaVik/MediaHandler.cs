using System;
using TeldaVikClient.Utilities;

namespace TeldaVik
{
    class MediaHandler
    {
        public static void SoundMute()
        {
            throw new NotImplementedException();
        }

        public static void SoundDecrease()
        {
            throw new NotImplementedException();
        }

        public static void SoundIncrease()
        {
            throw new NotImplementedException();
        }

        public static void MediaNextTrack()
        {
            throw new NotImplementedException();
        }

        public static void MediaPreviousTrack()
        {
            throw new NotImplementedException();
        }

        public static void MediaStop()
        {
            throw new NotImplementedException();
        }

        public static void MediaPlayPause()
        {
            throw new NotImplementedException();
        }

        public static void MediaPlay()
        {
            throw new NotImplementedException();
        }

        public static void MediaPause()
        {
            throw new NotImplementedException();
        }

        public static void MediaRecord()
        {
            throw new NotImplementedException();
        }

        public static void MediaFastForward()
        {
            throw new NotImplementedException();
        }

        public static void MediaRewind()
        {
            throw new NotImplementedException();
        }

        public static void MediaChannelUp()
        {
            throw new NotImplementedException();
        }

        public static void MediaChannelDown()
        {
            throw new NotImplementedException();
        }
    }
}
