/*
 * Entry point: it sets up WinForms rendering, then runs frmDeployer as the main form until that
 * form closes.
 */
using System;
using System.Windows.Forms;

namespace Deployer.UI
{
    static class Program
    {
        /// <summary>Starts the deploy wizard.</summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmDeployer());
        }
    }
}
