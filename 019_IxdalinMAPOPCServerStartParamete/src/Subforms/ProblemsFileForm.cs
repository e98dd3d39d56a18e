using System.Windows.Forms;

namespace Ixdalin.MAP.OPC.Server.StartParametersEditor.Subforms
{
    /// <summary>
    ///     Dialog to edit the problems file: one text box, OK and Cancel.
    /// </summary>
    public class ProblemsFileForm : Form
    {
        private readonly TextBox tbProblemsFile;

        public ProblemsFileForm()
        {
            Text = "Problems file";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(420, 90);
            Controls.Add(new Label { Text = "Problems file", Left = 10, Top = 12, AutoSize = true });
            tbProblemsFile = new TextBox { Name = "tbProblemsFile", Left = 110, Top = 10, Width = 300 };
            Controls.Add(tbProblemsFile);
            var okButton = new Button { Name = "okButton", Text = "OK", DialogResult = DialogResult.OK, Left = 250, Top = 50 };
            var cancelButton = new Button { Name = "cancelButton", Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 335, Top = 50 };
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public string ProblemsFile
        {
            get { return tbProblemsFile.Text; }
            set { tbProblemsFile.Text = value; }
        }
    }
}
