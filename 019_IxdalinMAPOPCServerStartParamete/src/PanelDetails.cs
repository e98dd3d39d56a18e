/*
 * Reads panel entries from an XML configuration file and shows them in a read-only grid dialog.
 * The caller sets FilePath before the form is shown. The Load handler parses every
 * mapopc/panels/panel element into a ConfigPanelDetails, then builds three columns and labels each
 * row header with the panel name. The OK button only closes the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace Ixdalin.MAP.OPC.Server.StartParametersEditor
{
    public partial class PanelDetails : Form
    {
        private string m_FilePath = string.Empty;
        /// <summary>
        /// Filled only by the Load handler; entry i matches grid row i, which the header-naming
        /// loop relies on.
        /// </summary>
        List<ConfigPanelDetails> panelDetailsList = new List<ConfigPanelDetails>();

        public PanelDetails()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be set before the form loads; an empty or unreadable path makes XmlDocument.Load
        /// throw, which ends in the error message and an empty grid.
        /// </summary>
        public string FilePath
        {
            get { return m_FilePath; }
            set { m_FilePath = value; }
        }

        private void PanelDetails_Load(object sender, EventArgs e)
        {
            string filePath = FilePath;
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                    doc.Load(filePath);
                    foreach (System.Xml.XmlNode node in doc.SelectNodes("mapopc/panels/panel"))
                    {
                        ConfigPanelDetails details = new ConfigPanelDetails();
                        if (node.Attributes["ipaddress"] != null)
                        {
                            details.IPAddress = node.Attributes["ipaddress"].Value;
                        }
                        if (node.Attributes["serialno"] != null)
                        {
                            details.SerialNumber = node.Attributes["serialno"].Value;
                        }
                        if (node.Attributes["name"] != null)
                        {
                            details.PanelName = node.Attributes["name"].Value;
                        }
                        // A panel lacking fingerprint leaves its SSH key size empty.
                        string fingerPrint = node.Attributes["fingerprint"] != null ? node.Attributes["fingerprint"].Value : null;

                        char[] separator = { ':' };
                        // Example: "ab:cd" splits into two non-empty parts and contains a colon,
                        // giving "1024"; "abcd", "" or ":" (no non-empty parts) give "2048".
                        if (fingerPrint != null && fingerPrint.Split(separator, StringSplitOptions.RemoveEmptyEntries).Length != 0 && fingerPrint.Contains(":"))
                        {
                            details.SSHKeysize = "1024";
                        }
                        else if (fingerPrint != null)
                        {
                            details.SSHKeysize = "2048";
                        }
                        panelDetailsList.Add(details);
                    }
                }
                catch
                {
                    // Any exception from loading or parsing lands here; returning skips the grid
                    // setup, so panels already parsed are never shown, while the finally block
                    // still restores the cursor.
                    MessageBox.Show("Error in display panel details. Contact System Administrator");
                    return;
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
            // Setting ColumnCount creates the three columns, and it must happen before Rows.Add,
            // whose string arrays are matched to columns by position.
            this.PaneldataGridView.ColumnCount = 3;
            this.PaneldataGridView.Columns[0].Name = "IP Address";
            this.PaneldataGridView.Columns[1].Name = "Serial Number";
            this.PaneldataGridView.Columns[2].Name = "SSH Key Size";
            
            this.PaneldataGridView.Columns[0].Width = 200;
            this.PaneldataGridView.Columns[1].Width = 150;
            this.PaneldataGridView.Columns[2].Width = 150;

            this.PaneldataGridView.ReadOnly = true;

            int i = 0;
            foreach (ConfigPanelDetails p in panelDetailsList)
            {                
                string[] rows = new string[]{p.IPAddress,p.SerialNumber,p.SSHKeysize};
                PaneldataGridView.Rows.Add(rows);
            }
            // Row headers are set in a second pass using i as a parallel index into the list; this
            // lines up only because the designer turns off AllowUserToAddRows, so no extra new-row
            // placeholder is counted.
            foreach (DataGridViewRow dr in PaneldataGridView.Rows)
            {
                dr.HeaderCell.Value = panelDetailsList[i].PanelName;
                i++;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }
    }

    /// <summary>
    /// Holds one panel's values as strings, each starting empty so a missing XML attribute shows as
    /// a blank cell rather than null.
    /// </summary>
    public class ConfigPanelDetails
    {
        private string m_IPAddress = string.Empty;
        private string m_SerialNumber = string.Empty;
        private string m_FingerPrint = string.Empty;
        private string m_SSHKeysize = string.Empty;
        private string m_PanelName = string.Empty;

        public string IPAddress
        {
            get { return m_IPAddress; }
            set { m_IPAddress = value; }
        }

        public string SerialNumber
        {
            get { return m_SerialNumber; }
            set { m_SerialNumber = value; }
        }

        public string SSHKeysize
        {
            get { return m_SSHKeysize; }
            set { m_SSHKeysize = value; }
        }

        public string PanelName
        {
            get { return m_PanelName; }
            set { m_PanelName = value; }
        }
    }
}
