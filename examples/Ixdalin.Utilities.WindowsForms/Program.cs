using System;
using System.IO;
using System.Windows.Forms;
using Ixdalin.Utilities.WindowsForms.Components;
using Ixdalin.Utilities.WindowsForms.Controls;

namespace Ixdalin.Utilities.WindowsForms.Example
{
    /// <summary>
    /// A form with the IP address box (IPAddressTextBox) and the form-state saver (FormStateSaver,
    /// size, location and window state in LocalUserAppDataPath/AddressForm.xml). Type an address,
    /// move or resize the form and close it (Enter, Escape or Close): the address and the
    /// saved bounds are printed. The next start opens the form at those bounds. Away from Windows
    /// the box is shown without its border.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            var form = new Form { Name = "AddressForm", Text = "IP address", Width = 320, Height = 120 };
            var addressBox = new IPAddressTextBox { Left = 12, Top = 12 };
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                // The box paints its border through User32 (Windows only).
                addressBox.BorderStyle = BorderStyle.None;
            }

            var closeButton = new Button { Text = "Close", Left = 160, Top = 10 };
            closeButton.Click += (sender, e) => form.Close();
            form.Controls.Add(addressBox);
            form.Controls.Add(closeButton);
            form.AcceptButton = closeButton;
            form.CancelButton = closeButton;

            var saver = new FormStateSaver { SaveSize = true, SaveLocation = true, SaveWindowState = true };
            saver.FormToSave = form;

            form.Shown += (sender, e) => Console.WriteLine("Opened at " + form.Bounds);
            form.FormClosed += (sender, e) =>
            {
                Console.WriteLine("Address " + addressBox.Text);
                Console.WriteLine("Saved " + form.Bounds + " to " + Path.Combine(Application.LocalUserAppDataPath, form.Name + ".xml"));
            };
            Application.Run(form);
        }
    }
}
