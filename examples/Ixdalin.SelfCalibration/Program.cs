using System;
using System.IO;
using System.Windows.Forms;

namespace Ixdalin.SelfCalibration.Example
{
    /// <summary>
    /// Hosts the camera self-calibration wizard (CalibrationControl) in a form, as a VMS tool
    /// would, on an image file, with the IDataExport plug-ins of this assembly.
    /// Usage: Ixdalin.SelfCalibration.Example.exe IMAGE [--auto]
    /// With --auto the host starts the automatic calibration after the first frame and, once it is
    /// done, hands the result to the plug-ins and closes.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length < 1 || !File.Exists(args[0]))
            {
                Console.Error.WriteLine("usage: Ixdalin.SelfCalibration.Example.exe IMAGE [--auto]");
                return 2;
            }
            bool auto = args.Length > 1 && args[1] == "--auto";

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Form form = new Form { Text = "Camera self-calibration", Width = 1100, Height = 760 };
            CalibrationControl control = new CalibrationControl { Dock = DockStyle.Fill };
            form.Controls.Add(control);

            IDataExport[] exports = DataExchangePluginManager.GetPluginsFromAssembly<IDataExport>(typeof(Program).Assembly.Location);
            foreach (IDataExport export in exports)
            {
                control.RegisterDataExportHandler(export);
            }

            int result = auto ? 1 : 0;
            if (auto)
            {
                control.FirstFrameReceived += (sender, dimensions) => control.Controller.RunSelfCalibration(0, 0);
                control.Controller.StateChanged += state =>
                {
                    if (state != CalibrationStageController.State.Done)
                    {
                        return;
                    }
                    form.BeginInvoke((MethodInvoker)delegate
                    {
                        CalibrationData data = control.GetCalibration();
                        if (data != null)
                        {
                            foreach (IDataExport export in exports)
                            {
                                export.SetCalibrationData(data);
                            }
                            result = 0;
                        }
                        form.Close();
                    });
                };
            }

            form.Shown += (sender, e) =>
            {
                // The wizard pages exist once the control is loaded, so the texts come after that.
                control.InitTranslation(AppDomain.CurrentDomain.BaseDirectory, "en");
                control.Connect(Path.GetFullPath(args[0]));
                control.EnableVideoPlayback(true);
            };
            form.FormClosing += (sender, e) => control.AbortAll();
            Application.Run(form);
            return result;
        }
    }
}
