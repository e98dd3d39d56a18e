using System;
using System.Windows.Forms;
using log4net.Config;

namespace Ixdalin.MAP.OPC.Server.StartParametersEditor
{
    internal static class Program
    {
        /// <summary>
        ///     Starts the editor: log4net from the application config, then the main form.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            XmlConfigurator.Configure();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
