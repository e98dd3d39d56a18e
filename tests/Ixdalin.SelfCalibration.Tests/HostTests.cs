using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Ixdalin.SelfCalibration.Tests
{
    /// <summary>
    /// The programs' windows under Xvfb: the calibration wizard hosted in a form, exporting through
    /// an IDataExport plug-in, and Program.Main's MahalanobisCluster tool.
    /// </summary>
    public class HostTests
    {
        private class RecordingExport : IDataExport
        {
            internal Control Parent;
            internal CalibrationData Data;

            public string Name { get { return "recording"; } }

            public void InitializeUserInterface(Control parent) { Parent = parent; }

            public void SetCalibrationData(CalibrationData data) { Data = data; }
        }

        [Fact]
        public void AcceptButtonHandsTheCalibrationToTheExportPlugin()
        {
            using (Form form = new Form { Width = 1100, Height = 760 })
            {
                CalibrationControl control = new CalibrationControl { Dock = DockStyle.Fill };
                form.Controls.Add(control);
                form.Show();
                Application.DoEvents();
                RecordingExport export = new RecordingExport();
                control.RegisterDataExportHandler(export);

                CalibrationStageController controller = control.Controller;
                controller.RunSelfCalibration(0, 0);
                for (int i = 0; i < 12 && controller.CurrentState != CalibrationStageController.State.Done; i++)
                {
                    Bitmap image = Scene.Render(600, 30, 25);
                    using (Bitmap canvas = new Bitmap(Scene.Width, Scene.Height))
                    using (Graphics overlay = Graphics.FromImage(canvas))
                    {
                        controller.ProcessImage(ref image, overlay);
                    }
                    image.Dispose();
                }

                // The button sits on the wizard's last page, which is out of the control tree until shown.
                Button accept = (Button)typeof(CalibrationControl).GetField("exportBtn_", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(accept, new object[] { EventArgs.Empty });
                control.AbortAll();
                Application.DoEvents();

                Assert.Same(control, export.Parent);
                Assert.NotNull(export.Data);
                Assert.InRange(export.Data.InnerOrientation.Array[0][0], 540, 660);
                Assert.Equal(Scene.Width, export.Data.ImageDimension.imageWidth);
            }
        }

        [Fact]
        public void WizardReadsACameraSnapshotStreamWithTheCredentialsOfTheUrl()
        {
            byte[] png;
            using (Bitmap scene = Scene.Render(600, 30, 25))
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                scene.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                png = stream.ToArray();
            }

            System.Net.HttpListener listener = null;
            int port = 0;
            for (int attempt = 0; listener == null && attempt < 20; attempt++)
            {
                port = new Random().Next(20000, 60000);
                System.Net.HttpListener l = new System.Net.HttpListener { AuthenticationSchemes = System.Net.AuthenticationSchemes.Basic };
                l.Prefixes.Add("http://127.0.0.1:" + port + "/");
                try { l.Start(); listener = l; } catch (System.Net.HttpListenerException) { }
            }
            Assert.NotNull(listener);
            string user = null;
            System.Threading.Thread server = new System.Threading.Thread(() =>
            {
                try
                {
                    while (listener.IsListening)
                    {
                        System.Net.HttpListenerContext context = listener.GetContext();
                        System.Net.HttpListenerBasicIdentity identity = context.User == null ? null : context.User.Identity as System.Net.HttpListenerBasicIdentity;
                        if (identity != null && identity.Name == "admin" && identity.Password == "secret")
                        {
                            user = identity.Name;
                            context.Response.ContentType = "image/png";
                            context.Response.OutputStream.Write(png, 0, png.Length);
                        }
                        else
                        {
                            context.Response.StatusCode = 401;
                        }
                        context.Response.Close();
                    }
                }
                catch (Exception)
                {
                }
            }) { IsBackground = true };
            server.Start();

            try
            {
                using (Form form = new Form())
                {
                    CalibrationControl control = new CalibrationControl { Dock = DockStyle.Fill };
                    form.Controls.Add(control);
                    form.Show();
                    Application.DoEvents();
                    CalibrationData.ImageDimensions dimensions = default(CalibrationData.ImageDimensions);
                    System.Threading.ManualResetEvent received = new System.Threading.ManualResetEvent(false);
                    control.FirstFrameReceived += (sender, dim) => { dimensions = dim; received.Set(); };

                    Assert.True(control.Connect("http://admin:secret@127.0.0.1:" + port + "/snapshot.png"));
                    // The download completes through the UI thread's message loop.
                    bool arrived = false;
                    for (int i = 0; i < 300 && !arrived; i++)
                    {
                        Application.DoEvents();
                        arrived = received.WaitOne(50);
                    }
                    control.AbortAll();

                    Assert.True(arrived);
                    Assert.Equal("admin", user);
                    Assert.Equal(Scene.Width, dimensions.imageWidth);
                    Assert.Equal(Scene.Height, dimensions.imageHeight);
                }
            }
            finally
            {
                listener.Close();
            }
        }

        [Fact]
        public void MahalanobisToolClustersClickedPoints()
        {
            using (MahalanobisCluster form = new MahalanobisCluster())
            {
                form.Show();
                Application.DoEvents();
                MethodInfo click = typeof(MahalanobisCluster).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance);
                foreach (Point p in new[] { new Point(100, 100), new Point(104, 103), new Point(98, 106), new Point(400, 380) })
                {
                    click.Invoke(form, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
                }
                form.Refresh();

                System.Collections.IList clusters = (System.Collections.IList)typeof(MahalanobisCluster)
                    .GetField("clusters_", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Assert.Equal(2, clusters.Count);
            }
        }

        [Fact]
        public void MahalanobisToolDrawsTheEllipseOfAHorizontalCluster()
        {
            using (MahalanobisCluster form = new MahalanobisCluster())
            using (Bitmap shot = new Bitmap(500, 500))
            {
                form.Show();
                MethodInfo click = typeof(MahalanobisCluster).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance);
                foreach (int x in new[] { 100, 120, 140 })
                {
                    click.Invoke(form, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, 200, 0) });
                }
                form.DrawToBitmap(shot, new Rectangle(0, 0, 500, 500));

                // Zero covariance: the cluster's ellipse shrinks to a segment along its row.
                int drawn = 0;
                for (int x = 0; x < 500; x++)
                    if (shot.GetPixel(x, 200).ToArgb() == Color.LightGray.ToArgb()) drawn++;
                Assert.True(drawn > 50);
            }
        }
    }
}
