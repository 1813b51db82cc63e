/*
 * Runs a single instance of a status window, exiting at once if another copy holds the named
 * mutex.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using ASCOM.Beaver;

namespace Beaver.test
{
    internal static class Program
    {
        private const string appName = "BeaverStatus";
        private static Mutex mutex;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            try
            {
                // Kept in a static field so the mutex lives through the message loop; createdNew
                // is false if another process already created it.
                mutex = new Mutex(true, appName, out bool createdNew);
                if (!createdNew)
                    return;
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // A first argument of "top" keeps the window above others.
                Application.Run(new BeaverTestConf(true, new SharedResources.SharedResources(), null) { TopMost = (args.Length > 0 && args[0] == "top") });
            }
            catch (Exception ex)
            {
                BeaverHelper.LogException("Display Status Window", ex);
            }
        }
    }
}
