using System;
using System.Windows.Forms;

namespace NordaRel
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Run blocks until the form closes, and Load closes it at the end.
            Application.Run(new NordaRel());
        }
    }
}
