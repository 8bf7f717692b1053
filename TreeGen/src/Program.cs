/*
 * Starts the Windows Forms app on an STA thread, with GDI+ text rendering off and visual styles
 * on, and runs the main form until it closes. Log writes to the debug output.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace TreeGen
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.SetCompatibleTextRenderingDefault(false);
            Application.EnableVisualStyles();
            Application.Run(new GUI.MainForm());
        }

        public static void Log(string msg)
        {
            Debug.WriteLine(msg);
        }
    }
}
