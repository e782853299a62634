using System;
using System.Diagnostics;
using TeldaVikClient.Utilities;

namespace TeldaVik
{
    /// <summary>
    /// Opens Windows Media Center at one of its pages, or presses the keys it answers to.
    /// </summary>
    class MediaCenterHandler
    {
        private const ushort VK_BACK = 0x08;
        private const ushort VK_RETURN = 0x0D;
        private const ushort VK_PRIOR = 0x21;
        private const ushort VK_NEXT = 0x22;
        private const ushort VK_LEFT = 0x25;
        private const ushort VK_UP = 0x26;
        private const ushort VK_RIGHT = 0x27;
        private const ushort VK_DOWN = 0x28;

        private static void Open(string arguments)
        {
            Process.Start("ehshell.exe", arguments);
        }

        private static void Key(ushort virtualKey)
        {
            KeyboardHandler.KeyStrokes(0, virtualKey, 0, 0);
        }

        public static void HandleCommand(NetworkHandlerCommon.Control control)
        {
            switch (control)
            {
                case NetworkHandlerCommon.Control.MediaCenterDiscPlayBack:
                    Open("/playdvd");
                    break;
                case NetworkHandlerCommon.Control.MediaCenterGeneral:
                    Open("");
                    break;
                case NetworkHandlerCommon.Control.MediaCenterMusic:
                    Open("/homepage:Audio.Home.xml /PushStartPage:True");
                    break;
                case NetworkHandlerCommon.Control.MediaCenterPicture:
                    Open("/homepage:Photos.xml /PushStartPage:True");
                    break;
                case NetworkHandlerCommon.Control.MediaCenterRecordedTV:
                    Open("/homepage:VideoRecordedPrograms.xml /PushStartPage:True");
                    break;
                case NetworkHandlerCommon.Control.MediaCenterVideo:
                    Open("/homepage:VideoCollection.xml /PushStartPage:True");
                    break;
                case NetworkHandlerCommon.Control.MediaCenterUp:
                    Key(VK_UP);
                    break;
                case NetworkHandlerCommon.Control.MediaCenterDown:
                    Key(VK_DOWN);
                    break;
                case NetworkHandlerCommon.Control.MediaCenterLeft:
                    Key(VK_LEFT);
                    break;
                case NetworkHandlerCommon.Control.MediaCenterRight:
                    Key(VK_RIGHT);
                    break;
                case NetworkHandlerCommon.Control.MediaCenterBack:
                    Key(VK_BACK);
                    break;
                case NetworkHandlerCommon.Control.MediaCenterEnter:
                    Key(VK_RETURN);
                    break;
                case NetworkHandlerCommon.Control.MediaCenterPageUp:
                    Key(VK_PRIOR);
                    break;
                case NetworkHandlerCommon.Control.MediaCenterPageDown:
                    Key(VK_NEXT);
                    break;
                default:
                    LogHandler.WriteLine("Unknown Media Center control: " + control);
                    break;
            }
        }
    }
}
