using System.Windows.Forms;

namespace Ixdalin.MAP.OPC.Server.StartParametersEditor.Subforms
{
    /// <summary>
    ///     Dialog to edit the license key: one text box, OK and Cancel.
    /// </summary>
    public class LicenseKeyForm : Form
    {
        private readonly TextBox tbLicenseKey;

        public LicenseKeyForm()
        {
            Text = "License key";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(420, 90);
            Controls.Add(new Label { Text = "License key", Left = 10, Top = 12, AutoSize = true });
            tbLicenseKey = new TextBox { Name = "tbLicenseKey", Left = 110, Top = 10, Width = 300 };
            Controls.Add(tbLicenseKey);
            var okButton = new Button { Name = "okButton", Text = "OK", DialogResult = DialogResult.OK, Left = 250, Top = 50 };
            var cancelButton = new Button { Name = "cancelButton", Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 335, Top = 50 };
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public string LicenseKey
        {
            get { return tbLicenseKey.Text; }
            set { tbLicenseKey.Text = value; }
        }
    }
}
