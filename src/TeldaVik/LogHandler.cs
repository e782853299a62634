using System;
using System.IO;
using System.Windows.Forms;

namespace TeldaVik
{
    /// <summary>
    /// Time-stamped log file in a hidden folder beside the data folder. Called from the UDP, TCP,
    /// timer and UI threads at once, so every write takes the same lock.
    /// </summary>
    public static class LogHandler
    {
        public static bool isExtraLogging = false;
        public static string logFolderName = Path.Combine(new DirectoryInfo(Application.UserAppDataPath).Parent.FullName, "Logs");
        public static string logFilename = Path.Combine(logFolderName, "teldavik.log");

        private static readonly object writeLock = new object();

        public static void Initialize()
        {
            lock (writeLock)
            {
                DirectoryInfo folder = Directory.CreateDirectory(logFolderName);
                folder.Attributes |= FileAttributes.Hidden;
            }
        }

        public static void WriteLine(string message)
        {
            lock (writeLock)
            {
                try
                {
                    File.AppendAllText(logFilename, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + message + Environment.NewLine);
                }
                catch (Exception)
                {
                    // Logging never stops the caller, e.g. before Initialize made the folder.
                }
            }
        }

        public static void WriteLine(Exception exception)
        {
            WriteLine(exception.ToString());
        }

        public static void WriteLineVerbose(string message)
        {
            if (isExtraLogging)
            {
                WriteLine(message);
            }
        }
    }
}
