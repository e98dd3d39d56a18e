namespace Ixdalin.MAP.OPC.Server.StartParametersEditor
{
    partial class PanelDetails
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.DataGridView PaneldataGridView;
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
            this.button1 = new System.Windows.Forms.Button();
            this.PaneldataGridView = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.PaneldataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(481, 365);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(99, 44);
            this.button1.TabIndex = 9;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // PaneldataGridView
            // 
            this.PaneldataGridView.AllowUserToAddRows = false;
            this.PaneldataGridView.AllowUserToDeleteRows = false;
            this.PaneldataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.PaneldataGridView.Location = new System.Drawing.Point(46, 41);
            this.PaneldataGridView.Name = "PaneldataGridView";
            this.PaneldataGridView.ReadOnly = true;
            this.PaneldataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.PaneldataGridView.RowTemplate.Height = 28;
            this.PaneldataGridView.Size = new System.Drawing.Size(982, 298);
            this.PaneldataGridView.TabIndex = 10;
            // 
            // PanelDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1081, 436);
            this.Controls.Add(this.PaneldataGridView);
            this.Controls.Add(this.button1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PanelDetails";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Panel Details";
            this.Load += new System.EventHandler(this.PanelDetails_Load);
            ((System.ComponentModel.ISupportInitialize)(this.PaneldataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
