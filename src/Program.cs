/*
 * Starts the application on a single-threaded apartment thread, sets up visual styles and text
 * rendering, and runs the main form until it closes.
 */
using System;
using System.Windows.Forms;

namespace BackupBiosConfigurationTool
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMainView());
        }
    }
}
