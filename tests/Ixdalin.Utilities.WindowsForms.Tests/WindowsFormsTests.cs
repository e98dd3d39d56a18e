using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Ixdalin.Utilities.WindowsForms.Components;
using Ixdalin.Utilities.WindowsForms.Controls;
using Xunit;

namespace Ixdalin.Utilities.WindowsForms.Tests
{
    // Needs a display: run under `xvfb-run -a dotnet test`.
    public class WindowsFormsTests
    {
        private static Form ShowAndCloseWithSaver(string name, Action<Form> whileShown)
        {
            var form = new Form { Name = name, StartPosition = FormStartPosition.Manual, ShowInTaskbar = false };
            var saver = new FormStateSaver { SaveSize = true, SaveLocation = true, SaveWindowState = true };
            saver.FormToSave = form;
            form.Show();
            Application.DoEvents();
            whileShown(form);
            form.Close();
            Application.DoEvents();
            return form;
        }

        [Fact]
        public void FormStateSaverRestoresTheSizeAndLocationOfTheLastClose()
        {
            var name = "StateSaverTest" + Guid.NewGuid().ToString("N");
            try
            {
                ShowAndCloseWithSaver(name, form => form.Bounds = new Rectangle(40, 50, 321, 234));

                Size restoredSize = Size.Empty;
                Point restoredLocation = Point.Empty;
                ShowAndCloseWithSaver(name, form => { restoredSize = form.Size; restoredLocation = form.Location; });

                Assert.Equal(new Size(321, 234), restoredSize);
                Assert.Equal(new Point(40, 50), restoredLocation);
            }
            finally
            {
                File.Delete(Path.Combine(Application.LocalUserAppDataPath, name + ".xml"));
            }
        }

        [Fact]
        public void IPAddressTextBoxSplitsAndJoinsTheAddressAndBlanksNonNumbers()
        {
            using (var box = new IPAddressTextBox())
            {
                box.Text = "192.168.0.17";
                Assert.Equal("192.168.0.17", box.Text);

                box.Text = "10.x.0.1";
                Assert.Equal("10..0.1", box.Text);

                // Anything but four parts leaves the fields as they are.
                box.Text = "1.2.3";
                Assert.Equal("10..0.1", box.Text);
            }
        }
    }
}
