namespace Ixdalin.SelfCalibration.Controls
{
    partial class ShowParametersDialog
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox textBox_;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.textBox_ = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBox_
            // 
            this.textBox_.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_.Location = new System.Drawing.Point(12, 12);
            this.textBox_.Multiline = true;
            this.textBox_.Name = "textBox_";
            this.textBox_.ReadOnly = true;
            this.textBox_.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox_.Size = new System.Drawing.Size(471, 375);
            this.textBox_.TabIndex = 0;
            // 
            // ShowParametersDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(495, 399);
            this.Controls.Add(this.textBox_);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveParameterExportDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "View/Export Camera Parameter";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
