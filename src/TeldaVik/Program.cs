using System;
using System.Linq;
using System.Windows.Forms;

namespace TeldaVik
{
    static class Program
    {
        public static MainForm mainForm;

        /// <summary>
        /// Starts the server. With /silent, as the autostart entry passes it, the window starts
        /// minimized, which MainForm turns into the tray icon alone.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            mainForm = new MainForm();
            if (!mainForm.Initialized)
            {
                return;
            }

            if (args.Any(arg => arg.Equals("/silent", StringComparison.OrdinalIgnoreCase)))
            {
                mainForm.WindowState = FormWindowState.Minimized;
                mainForm.ShowInTaskbar = false;
            }
            Application.Run(mainForm);
        }
    }
}
