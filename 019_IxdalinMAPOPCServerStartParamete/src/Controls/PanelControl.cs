using System;
using System.ComponentModel;
using System.Windows.Forms;
using Panel = Ixdalin.MAP.Interface.Panel;

namespace Ixdalin.MAP.OPC.Server.StartParametersEditor.Controls
{
    /// <summary>
    ///     Editor of one panel's attributes in the start-parameters file. Each edit is written to CurrentPanel at once and
    ///     raises DataChanged with the name of the text box that changed.
    /// </summary>
    public class PanelControl : UserControl
    {
        private readonly TableLayoutPanel layout;

        private readonly TextBox tbPanelName;
        private readonly TextBox tbIpAddress;
        private readonly TextBox tbUserName;
        private readonly TextBox tbPassword;
        private readonly TextBox tbRealtimePort;
        private readonly TextBox tbUserdatabasePort;
        private readonly TextBox tbSerialNo;
        private readonly TextBox tbConfigDir;
        private readonly TextBox tbFingerPrint;
        private readonly CheckBox cbActiveRefresh;

        private Panel currentPanel;

        /// <summary>
        ///     The panel name as it was at the last Reset or panel change; ReplacePanelName puts it back.
        /// </summary>
        private string acceptedName;

        private bool loading;

        public PanelControl()
        {
            layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
            tbPanelName = AddTextBox("tbPanelName", "Name");
            tbIpAddress = AddTextBox("tbIpAddress", "IP address");
            tbUserName = AddTextBox("tbUserName", "User name");
            tbPassword = AddTextBox("tbPassword", "Password");
            tbRealtimePort = AddTextBox("tbRealtimePort", "Realtime port");
            tbUserdatabasePort = AddTextBox("tbUserdatabasePort", "User database port");
            tbSerialNo = AddTextBox("tbSerialNo", "Serial number");
            tbConfigDir = AddTextBox("tbConfigDir", "Config directory");
            tbFingerPrint = AddTextBox("tbFingerPrint", "Fingerprint");
            cbActiveRefresh = new CheckBox { Name = "cbActiveRefresh", Text = "Active refresh", AutoSize = true };
            cbActiveRefresh.CheckedChanged += OnFieldChanged;
            layout.Controls.Add(new Label());
            layout.Controls.Add(cbActiveRefresh);
            Controls.Add(layout);
        }

        /// <summary>
        ///     Raised with true and the changed control's name after an edit.
        /// </summary>
        public event Action<bool, string> DataChanged;

        /// <summary>
        ///     Whether the panel shown is a new one (set by the form designer).
        /// </summary>
        public bool IsNewPanel { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Panel CurrentPanel
        {
            get { return currentPanel; }
            set
            {
                currentPanel = value;
                loading = true;
                tbPanelName.Text = value.Name;
                tbIpAddress.Text = value.IPAddress;
                tbUserName.Text = value.UserName;
                tbPassword.Text = value.Password;
                tbRealtimePort.Text = value.RealtimePort.ToString();
                tbUserdatabasePort.Text = value.UserdatabasePort.ToString();
                tbSerialNo.Text = value.SerialNo;
                tbConfigDir.Text = value.ConfigDir;
                tbFingerPrint.Text = value.FingerPrint;
                cbActiveRefresh.Checked = value.ActiveRefresh;
                loading = false;
                Reset();
            }
        }

        /// <summary>
        ///     Takes the current panel name as the accepted one.
        /// </summary>
        public void Reset()
        {
            acceptedName = currentPanel != null ? currentPanel.Name : null;
        }

        /// <summary>
        ///     Empties the fields and forgets the panel.
        /// </summary>
        public void Clear()
        {
            loading = true;
            foreach (Control control in layout.Controls)
            {
                if (control is TextBox)
                {
                    control.Text = string.Empty;
                }
            }

            cbActiveRefresh.Checked = false;
            loading = false;
            currentPanel = null;
            acceptedName = null;
        }

        /// <summary>
        ///     Puts the last accepted name back (after a name another panel already has).
        /// </summary>
        public void ReplacePanelName()
        {
            loading = true;
            currentPanel.Name = acceptedName;
            tbPanelName.Text = acceptedName;
            loading = false;
        }

        /// <summary>
        ///     Shows a config directory that was set on the panel; raises DataChanged only when raiseEvent is true.
        /// </summary>
        public void SetConfigDir(string configDir, bool raiseEvent)
        {
            loading = !raiseEvent;
            tbConfigDir.Text = configDir;
            loading = false;
        }

        private TextBox AddTextBox(string name, string label)
        {
            var textBox = new TextBox { Name = name, Width = 300 };
            textBox.TextChanged += OnFieldChanged;
            layout.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            layout.Controls.Add(textBox);
            return textBox;
        }

        private void OnFieldChanged(object sender, EventArgs e)
        {
            if (loading || currentPanel == null)
            {
                return;
            }

            int port;
            currentPanel.Name = tbPanelName.Text;
            currentPanel.IPAddress = tbIpAddress.Text;
            currentPanel.UserName = tbUserName.Text;
            currentPanel.Password = tbPassword.Text;
            if (int.TryParse(tbRealtimePort.Text, out port))
            {
                currentPanel.RealtimePort = port;
            }

            if (int.TryParse(tbUserdatabasePort.Text, out port))
            {
                currentPanel.UserdatabasePort = port;
            }

            currentPanel.SerialNo = tbSerialNo.Text;
            currentPanel.ConfigDir = tbConfigDir.Text;
            currentPanel.FingerPrint = tbFingerPrint.Text;
            currentPanel.ActiveRefresh = cbActiveRefresh.Checked;
            if (DataChanged != null)
            {
                DataChanged(true, ((Control)sender).Name);
            }
        }
    }
}
