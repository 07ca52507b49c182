/*
 * Starts the Windows Forms application on a single-threaded apartment thread, with visual styles
 * enabled, and runs the ElfSerwis form until it closes.
 */
using System;
using System.Windows.Forms;
using System.Resources;

namespace ElfSerwis
{
    internal static class Program
    {
        public static ResourceManager ResMgr;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ElfSerwis());
        }
    }
}
