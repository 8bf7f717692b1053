/*
 * Starts the TreeMaker main window on a single-threaded apartment thread, with GDI text drawing
 * and visual styles. Log sends a line to the debug output.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace TreeMaker
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Has to run before any window is created, or WinForms throws.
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
