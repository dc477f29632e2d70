/*
 * Shows the connection string wizard; both rendering settings must be set before its window is
 * created.
 */
using System;
using System.Windows.Forms;

namespace PriroTra
{
    static class Program
    {
        /// <summary>Starts the connection string wizard.</summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmCnnStringWizard());
        }
    }
}
