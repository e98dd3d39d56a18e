namespace Ixdalin.SelfCalibration.Controls
{
    partial class OpenStreamDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.urlTxt_ = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.lineTxt_ = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.sizeCbx_ = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.manuCbx_ = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.pwdTxt_ = new System.Windows.Forms.TextBox();
            this.usrTxt_ = new System.Windows.Forms.TextBox();
            this.streamUrlLbl_ = new System.Windows.Forms.Label();
            this.connectBtn_ = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.folderChk_ = new System.Windows.Forms.CheckBox();
            this.brwseBtn_ = new System.Windows.Forms.Button();
            this.pathTxt_ = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(28, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(20, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "IP:";
            // 
            // urlTxt_
            // 
            this.urlTxt_.Location = new System.Drawing.Point(54, 21);
            this.urlTxt_.Name = "urlTxt_";
            this.urlTxt_.Size = new System.Drawing.Size(143, 20);
            this.urlTxt_.TabIndex = 1;
            this.urlTxt_.Text = "127.0.0.1";
            this.urlTxt_.TextChanged += new System.EventHandler(this.OnJpegPollSettingsChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.lineTxt_);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.sizeCbx_);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.manuCbx_);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.pwdTxt_);
            this.groupBox1.Controls.Add(this.usrTxt_);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.urlTxt_);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(456, 82);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "JPEG Polling";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(203, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(30, 13);
            this.label4.TabIndex = 13;
            this.label4.Text = "Line:";
            // 
            // lineTxt_
            // 
            this.lineTxt_.Location = new System.Drawing.Point(239, 20);
            this.lineTxt_.Name = "lineTxt_";
            this.lineTxt_.Size = new System.Drawing.Size(36, 20);
            this.lineTxt_.TabIndex = 2;
            this.lineTxt_.Text = "1";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(325, 50);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(30, 13);
            this.label6.TabIndex = 11;
            this.label6.Text = "Size:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(282, 24);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(73, 13);
            this.label5.TabIndex = 10;
            this.label5.Text = "Manufacturer:";
            // 
            // sizeCbx_
            // 
            this.sizeCbx_.FormattingEnabled = true;
            this.sizeCbx_.Items.AddRange(new object[] {
            "QCIF",
            "CIF",
            "2CIF",
            "4CIF"});
            this.sizeCbx_.Location = new System.Drawing.Point(361, 47);
            this.sizeCbx_.Name = "sizeCbx_";
            this.sizeCbx_.Size = new System.Drawing.Size(73, 21);
            this.sizeCbx_.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(160, 50);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(31, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Pwd:";
            // 
            // manuCbx_
            // 
            this.manuCbx_.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.manuCbx_.FormattingEnabled = true;
            this.manuCbx_.Items.AddRange(new object[] {
            "Ixdalin",
            "Axis"});
            this.manuCbx_.Location = new System.Drawing.Point(361, 20);
            this.manuCbx_.Name = "manuCbx_";
            this.manuCbx_.Size = new System.Drawing.Size(73, 21);
            this.manuCbx_.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "User:";
            // 
            // pwdTxt_
            // 
            this.pwdTxt_.Location = new System.Drawing.Point(197, 47);
            this.pwdTxt_.Name = "pwdTxt_";
            this.pwdTxt_.PasswordChar = '*';
            this.pwdTxt_.Size = new System.Drawing.Size(78, 20);
            this.pwdTxt_.TabIndex = 4;
            // 
            // usrTxt_
            // 
            this.usrTxt_.Location = new System.Drawing.Point(54, 47);
            this.usrTxt_.Name = "usrTxt_";
            this.usrTxt_.Size = new System.Drawing.Size(100, 20);
            this.usrTxt_.TabIndex = 3;
            // 
            // streamUrlLbl_
            // 
            this.streamUrlLbl_.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.streamUrlLbl_.AutoSize = true;
            this.streamUrlLbl_.Location = new System.Drawing.Point(272, 184);
            this.streamUrlLbl_.Name = "streamUrlLbl_";
            this.streamUrlLbl_.Size = new System.Drawing.Size(111, 13);
            this.streamUrlLbl_.TabIndex = 6;
            this.streamUrlLbl_.Text = "Select a stream of file.";
            this.streamUrlLbl_.UseMnemonic = false;
            // 
            // connectBtn_
            // 
            this.connectBtn_.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.connectBtn_.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.connectBtn_.Location = new System.Drawing.Point(389, 179);
            this.connectBtn_.Name = "connectBtn_";
            this.connectBtn_.Size = new System.Drawing.Size(75, 23);
            this.connectBtn_.TabIndex = 9;
            this.connectBtn_.Text = "Connect";
            this.connectBtn_.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.folderChk_);
            this.groupBox2.Controls.Add(this.brwseBtn_);
            this.groupBox2.Controls.Add(this.pathTxt_);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Location = new System.Drawing.Point(13, 110);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(455, 54);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Image or Image Folder";
            // 
            // folderChk_
            // 
            this.folderChk_.AutoSize = true;
            this.folderChk_.Location = new System.Drawing.Point(293, 25);
            this.folderChk_.Name = "folderChk_";
            this.folderChk_.Size = new System.Drawing.Size(55, 17);
            this.folderChk_.TabIndex = 8;
            this.folderChk_.Text = "Folder";
            this.folderChk_.UseVisualStyleBackColor = true;
            this.folderChk_.CheckedChanged += new System.EventHandler(this.FolderCheckBoxChanged);
            // 
            // brwseBtn_
            // 
            this.brwseBtn_.Location = new System.Drawing.Point(358, 21);
            this.brwseBtn_.Name = "brwseBtn_";
            this.brwseBtn_.Size = new System.Drawing.Size(75, 23);
            this.brwseBtn_.TabIndex = 9;
            this.brwseBtn_.Text = "Browse...";
            this.brwseBtn_.UseVisualStyleBackColor = true;
            this.brwseBtn_.Click += new System.EventHandler(this.OnBrowseBtnClick);
            // 
            // pathTxt_
            // 
            this.pathTxt_.Location = new System.Drawing.Point(53, 23);
            this.pathTxt_.Name = "pathTxt_";
            this.pathTxt_.Size = new System.Drawing.Size(221, 20);
            this.pathTxt_.TabIndex = 7;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(15, 26);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(32, 13);
            this.label7.TabIndex = 1;
            this.label7.Text = "Path:";
            // 
            // OpenStreamDialog
            // 
            this.AcceptButton = this.connectBtn_;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(476, 212);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.connectBtn_);
            this.Controls.Add(this.streamUrlLbl_);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OpenStreamDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Open Stream...";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox urlTxt_;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox pwdTxt_;
        private System.Windows.Forms.TextBox usrTxt_;
        private System.Windows.Forms.Label streamUrlLbl_;
        private System.Windows.Forms.Button connectBtn_;
        private System.Windows.Forms.ComboBox manuCbx_;
        private System.Windows.Forms.ComboBox sizeCbx_;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox folderChk_;
        private System.Windows.Forms.Button brwseBtn_;
        private System.Windows.Forms.TextBox pathTxt_;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox lineTxt_;
    }
}
