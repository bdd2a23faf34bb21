using System;
using System.Windows.Forms;

namespace Win.MDIClient
{
    static class Program
    {
        /// <summary>
        /// Opens the main window: sign-in, choice of the condominium and the panels.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
