using System;
using System.Windows.Forms;

namespace Win.MDIClient
{
    static class Program
    {
        /// <summary>
        /// Abre a janela principal: autenticação, escolha do condomínio e os painéis.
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
