/*
 * Produces one source string for the caller, either an HTTP snapshot URL built from the camera
 * polling fields or a file or folder path. Each edit to an input runs UpdateUrl, which stores the
 * result in url_ and shows it in a label placed left of the Connect button. Connect closes the
 * dialog with OK, and the caller then reads Url.
 */
using System;
using System.Windows.Forms;

namespace Ixdalin.SelfCalibration.Controls
{
    public partial class OpenStreamDialog : Form
    {
        public OpenStreamDialog() {
            InitializeComponent();

            // These selections run before the handlers below are attached, so they build no URL,
            // and Url stays null until an input is edited.
            this.manuCbx_.SelectedIndex = 0;
            this.sizeCbx_.SelectedIndex = sizeCbx_.Items.Count - 1 ; // '4CIF' by default
            
            // all events
            this.lineTxt_.TextChanged += new EventHandler(OnJpegPollSettingsChanged);
            this.pwdTxt_.TextChanged += new EventHandler(OnJpegPollSettingsChanged);
            this.usrTxt_.TextChanged += new EventHandler(OnJpegPollSettingsChanged);
            this.manuCbx_.SelectedIndexChanged += new EventHandler(OnJpegPollSettingsChanged);
            this.sizeCbx_.SelectedIndexChanged += new EventHandler(OnJpegPollSettingsChanged);

            this.pathTxt_.TextChanged += new EventHandler(OnPathSettingsChanged);
        }

        private void UpdateUrl(int type) {
            string url = "N/A";
            if (type == 0) {
                string ip = urlTxt_.Text;
                string line = lineTxt_.Text;
                string pwd = this.pwdTxt_.Text;
                string usr = this.usrTxt_.Text;

                url = "http://";
                if (!string.IsNullOrEmpty(usr)) {
                    url += usr;
                    if (!string.IsNullOrEmpty(pwd)) {
                        url += ":" + pwd;
                    }
                    url += "@";
                }
                url += ip;
                if (manuCbx_.SelectedItem.ToString() == "Ixdalin") {
                    string[] szs = { "S", "M", "L", "XL" };
                    url += "/snap.jpg?JpegSize=" + szs[sizeCbx_.SelectedIndex];
                    url += "&JpegCam=" + line;
                }
                else {
                    url += "/axis-cgi/jpg/image.cgi?resolution=" + sizeCbx_.SelectedItem.ToString();
                    url += "&camera=" + line;
                }
            }
            else {
                url = pathTxt_.Text;
            }

            // url_ keeps the full string; only the label text below is shortened.
            this.url_ = url;

            // A negative xbnd means the label is wider than the space before the button, so the
            // text is cut to 60 characters plus "..." and measured again, for at most three tries.
            int xbnd = -1;
            for (int i = 0; xbnd < 0 && i < 3; ++i) {
                streamUrlLbl_.Text = url;
                xbnd = connectBtn_.Left - streamUrlLbl_.Width - 5;
                url = url.Substring(0, Math.Min(60, url.Length)) + "...";
            }
            streamUrlLbl_.Location = new System.Drawing.Point(xbnd, streamUrlLbl_.Top);
        }

        private void OnJpegPollSettingsChanged(object sender, EventArgs e) {
            UpdateUrl(0);
        }

        private void OnBrowseBtnClick(object sender, EventArgs e) {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.CheckPathExists = true;
            // In folder mode the chosen file need not exist, because only its directory is kept
            // afterwards.
            fileDialog.CheckFileExists = !folderChk_.Checked;
            fileDialog.Filter = "Image Files|*.jpg;*.jpeg;*.bmp;*.png";
            fileDialog.Multiselect = false;

            if (DialogResult.OK == fileDialog.ShowDialog(this)) {
                pathTxt_.Text = fileDialog.FileName;
                // Reuses the check-box handler to turn the chosen file into its directory or check
                // that it exists; changing pathTxt_ then runs UpdateUrl(1).
                FolderCheckBoxChanged(sender, e);
            }
            fileDialog.Dispose();
        }

        private void OnPathSettingsChanged(object sender, EventArgs e) {
            UpdateUrl(1);
        }

        private void FolderCheckBoxChanged(object sender, EventArgs e) {
            string url = this.pathTxt_.Text;
            // Checking Folder on a path that is already a directory strips one more level, since
            // GetDirectoryName returns its parent.
            if (this.folderChk_.Checked) {
                if (!string.IsNullOrEmpty(this.pathTxt_.Text))
                    this.pathTxt_.Text = System.IO.Path.GetDirectoryName(url);
            }
            else {
                if (!System.IO.File.Exists(this.pathTxt_.Text))
                    this.pathTxt_.Text = "";
            }
        }

        private string url_;
        public string Url {
            get { return this.url_; }
            set { this.url_ = value; }
        }
    }
}
