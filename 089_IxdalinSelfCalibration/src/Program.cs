using System;
using System.Windows.Forms;

namespace Ixdalin.SelfCalibration
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Both settings must be applied before Run creates the first form, or the
            // text-rendering call throws.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MahalanobisCluster());
        }
    }
}
