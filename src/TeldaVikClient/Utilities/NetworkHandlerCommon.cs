/*
 * Holds the shared network settings and helpers for the program's messages: ports, addresses,
 * timeouts, the '|' text delimiter, big-endian 4-byte length prefixes, AES transforms built from
 * the static key and IV, and PBKDF2 password hashing. The enums give the numeric codes for
 * connection results, request and discovery flags, remote controls, cloud messages and connection
 * types. Their values come from declaration order or bit shifts, so changing the order changes the
 * numbers.
 */
using System;
using System.Text;

using System.Security.Cryptography;
using System.IO;

namespace TeldaVikClient.Utilities
{
    public class NetworkHandlerCommon
    {
        public const int PORT = 61314;
        public const int CLOUD_PORT_SERVER = 61315;
        public const int CLOUD_PORT_CLIENT = 61316;

        //don't use static 224.0.0.1
        public const string MulticastIP = "224.13.13.13";
        public const string BroadcastIP = "255.255.255.255";
        public const string CloudIP = "203.0.113.10";

        public const int CLOUD_PING_TIMEOUT = 55000;
        public const int CLOUD_CONNECT_TIMEOUT_START = 3000;
        public const int CLOUD_CONNECT_TIMEOUT_MAX = 300000;

        public const int LAN_TIMEOUT = 3000;
        public const int CLOUD_TIMEOUT = 10000;
        public const int MAX_DATA = 1000;
        public const int MAX_DATA_HIGH = 10000;

        /// <summary>
        /// Separator for text messages, handled by the delimiter helpers below.
        /// </summary>
        public const char DELIMITER = '|';
        public const char DELIMITER2 = '`';     //in cloud_server.cs and the hotkey settings
        /// <summary>
        /// Matches a Guid written in the default "D" format: 32 hex digits plus 4 hyphens.
        /// </summary>
        public const int GUID_LENGTH = 36;
        public const int WEBCAM_HEADER_LENGTH = 15;
        public const int SCREEN_HEADER_LENGTH = 16;
        public const int MIN_CLOUD_CONTROL_SIZE = 5;

        /// <summary>
        /// Returns the text after the first '|', e.g. "cmd|a|b" gives "a|b"; with no delimiter it
        /// returns "".
        /// </summary>
        public static String SubstringAfterDelimiter(String str)
        {
            if (str.IndexOf(DELIMITER) == -1)
            {
                return "";
            }
            return str.Substring(str.IndexOf(DELIMITER) + 1);
        }

        /// <summary>
        /// Returns the text before the first '|', e.g. "cmd|a|b" gives "cmd"; with no delimiter it
        /// returns the whole string.
        /// </summary>
        public static String SubstringBeforeDelimiter(String str)
        {
            if (str.IndexOf(DELIMITER) == -1)
            {
                return str;
            }
            return str.Substring(0, str.IndexOf(DELIMITER));
        }

        public static Boolean ContainsDelimiter(String str)
        {
            return str.Contains(DELIMITER.ToString());
        }

        /// <summary>
        /// Rejects any password containing '|', a space, a single or double quote, or a hyphen. An
        /// empty string passes, and null throws NullReferenceException.
        /// </summary>
        public static Boolean IsAllowedPassword(String password)
        {
            if (password.Contains(DELIMITER.ToString()))
            {
                return false;
            }
            if (password.Contains(" "))
            {
                return false;
            }
            if (password.Contains("'"))
            {
                return false;
            }
            if (password.Contains("\""))
            {
                return false;
            }
            if (password.Contains("-"))
            {
                return false;
            }

            return true;
        }

        // length is a 4 byte int
        public static uint ReadLength(byte[] buffer, int offset = 0)
        {
            uint length = buffer[offset];
            length <<= 8;
            length += buffer[offset + 1];
            length <<= 8;
            length += buffer[offset + 2];
            length <<= 8;
            length += buffer[offset + 3];

            return length;
        }
        /// <summary>
        /// Big-endian inverse of ReadLength, always written to indexes 0 to 3, e.g. 258 becomes 00
        /// 00 01 02.
        /// </summary>
        public static void WriteLength(byte[] buffer, uint length)
        {
            buffer[3] = (byte)(length & 0xff);
            length >>= 8;
            buffer[2] = (byte)(length & 0xff);
            length >>= 8;
            buffer[1] = (byte)(length & 0xff);
            length >>= 8;
            buffer[0] = (byte)(length & 0xff);
        }

        //cryptography
        //http://msdn.microsoft.com/en-us/library/system.security.cryptography.cryptostream.aspx
        private static byte[] key = new byte[32];
        /// <summary>
        /// Sixteen bytes, the AES block size. Together with the 32-byte key (AES-256), it is used
        /// by both GetEncryptor and GetDecryptor, so the two transforms match.
        /// </summary>
        private static byte[] iv = new byte[16];

        /// <summary>
        /// Fixed salt, so a given password always yields the same hash string.
        /// </summary>
        private static byte[] passwordHashingSalt = new byte[13];

        /// <summary>
        /// Each call builds a new AesManaged with its default CBC mode and PKCS7 padding; Decrypt
        /// needs a transform from GetDecryptor with the same key and IV.
        /// </summary>
        public static ICryptoTransform GetEncryptor()
        {
            AesManaged aes = new AesManaged();
            aes.Key = key;
            aes.IV = iv;

            return aes.CreateEncryptor();
        }

        public static ICryptoTransform GetDecryptor()
        {
            AesManaged aes = new AesManaged();
            aes.Key = key;
            aes.IV = iv;

            return aes.CreateDecryptor();
        }

        /// <summary>
        /// FlushFinalBlock adds PKCS7 padding, so a 5-byte UTF-8 string becomes 16 bytes of
        /// ciphertext. ms.ToArray still works after the CryptoStream closes the MemoryStream.
        /// </summary>
        public static byte[] Encrypt(ICryptoTransform encryptor, String str)
        {
            MemoryStream ms = new MemoryStream();

            byte[] data = System.Text.Encoding.UTF8.GetBytes(str);
            using (CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
            {
                cs.Write(data, 0, data.Length);
                cs.FlushFinalBlock();
                cs.Close();
            }

            return ms.ToArray();
        }

        /// <summary>
        /// Closing the CryptoStream at the end of the using block finishes decryption and strips
        /// the padding; trailing '\0' characters are then trimmed from the decoded text.
        /// </summary>
        public static String Decrypt(ICryptoTransform decryptor, byte[] buffer, int offset, int count)
        {
            MemoryStream ms = new MemoryStream();

            using (CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Write))
            {
                cs.Write(buffer, offset, count);
                cs.Flush();
                cs.Close();
            }

            byte[] data = ms.ToArray();
            String str = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
            return str.TrimEnd(new char[] { '\0' });
        }

        /// <summary>
        /// PBKDF2 with the default 1000 iterations and HMAC-SHA1, taking 20 bytes formatted as
        /// hyphen-separated hex: 40 digits plus 19 hyphens, 59 characters.
        /// </summary>
        public static String GenerateHashedPassword(String password)
        {
            Rfc2898DeriveBytes derivator = new Rfc2898DeriveBytes(password, passwordHashingSalt);
            return BitConverter.ToString(derivator.GetBytes(20));
        }


        /// <summary>
        /// Values are implicit from Connected = 0, so inserting a member renumbers every member
        /// after it.
        /// </summary>
        public enum ConnectResult
        {
            Connected = 0,
            UpdateServer,
            UpdateClient,
            Failed,
            AuthenticationFailure,
            WiFiDisabled,       //android only
            FailedOnPublicNetwork,       //winform only
            NetworkDown,        //android only

            Disconnected,

            Cloud_ServerNotDiscovered,
            Cloud_ServerNotConnected,
            Cloud_MaxConnectionLimit,
            Cloud_Redirect,
            Cloud_InternetAccessibiltyDisabled,
            Cloud_ConnectedToDifferetClient,
            Cloud_Blocked,
        }

        /// <summary>
        /// Bits combine, e.g. IsPhone | IsAndroid is 8 + 32 = 40.
        /// </summary>
        [Flags]
        public enum DiscoverResultFlag
        {
            None = 0,

            IsDomainNetwork = 1,
            IsPasswordProtected = 1 << 1,
            IsPublicNetwork = 1 << 2,

            IsPhone = 1 << 3,
            IsIOS = 1 << 4,
            IsAndroid = 1 << 5,
        };

        [Flags]
        public enum ConnectResultFlag
        {
            None = 0,

            IsHotspotRunning = 1,
            IsAccessibleViaInternet = 1 << 1,
        }

        /// <summary>
        /// Bit positions differ from DiscoverResultFlag: IsIOS is 4 here but 16 there, so the two
        /// enums cannot be cast into each other.
        /// </summary>
        [Flags]
        public enum ConnectRequestFlag
        {
            None = 0,

            IsPaid = 1,
            IsBabyMonitor = 1 << 1,

            IsIOS = 1 << 2,
            IsPhone = 1 << 3,
            IsAndroid = 1 << 4,

            IsInternetAccessSupported = 1 << 5,
        }

        /// <summary>
        /// Numbered implicitly from MouseLeftClick = 0, so the declaration order sets each
        /// control's value.
        /// </summary>
        public enum Control
        {
            MouseLeftClick,
            MouseLeftDown,
            MouseLeftUp,

            MouseRightClick,
            MouseRightDown,
            MouseRightUp,

            MouseCenterClick,
            MouseCenterDown,
            MouseCenterUp,

            SoundMute,
            SoundDecrease,
            SoundIncrease,

            PowerShutdown,
            PowerHibernate,
            PowerSleep,
            PowerRestart,
            PowerLogout,
            PowerMonitorOff,
            PowerMonitorOn,

            MediaCenterDiscPlayBack,
            MediaCenterGeneral,
            MediaCenterMusic,
            MediaCenterPicture,
            MediaCenterRecordedTV,
            MediaCenterVideo,
            MediaCenterUp,
            MediaCenterDown,
            MediaCenterLeft,
            MediaCenterRight,
            MediaCenterBack,
            MediaCenterEnter,
            MediaCenterPageUp,
            MediaCenterPageDown,

            MediaNextTrack,
            MediaPreviousTrack,
            MediaStop,
            MediaPlayPause,
            MediaPlay,
            MediaPause,
            MediaRecord,
            MediaFastForward,
            MediaRewind,
            MediaChannelUp,
            MediaChannelDown,

            WebcamStop,

            ServerUpdate,
        }

        public enum CloudControl
        {
            Unknown = 0,
            Connect,
            Ping,
            CreateConnection,
            Control,
            GetConnectionsInfo,
            GetServerConnectionsInfo,
            GetClientConnectionsInfo,
            ResetConnection,
        }

        /// <summary>
        /// LAN is -1 and the cloud types run from 0 to 3, so NUN_CLOUD_CONNECTION_TYPES equals 4,
        /// the number of cloud types.
        /// </summary>
        public enum ConnectionType
        {
            LAN = -1,

            Cloud_Primary,
            Cloud_Webcam,
            Cloud_Microphone,
            Cloud_PCScreen,

            NUN_CLOUD_CONNECTION_TYPES,
        };
    }
}
