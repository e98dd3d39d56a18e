namespace Ixdalin.MAP.OPC.Server.StartParametersEditor
{
    public partial class MainForm
    {
        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem panelsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem statesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem configurationToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel;
        private System.Windows.Forms.ToolStripMenuItem addPanelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem panelDetailsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deletePanelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem modifyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel demoModeStatusLabel;
        private System.Windows.Forms.ToolStripProgressBar saveProgressBar;
        private System.Windows.Forms.TabPage tpCommands;
        private Ixdalin.MAP.OPC.Server.StartParametersEditor.Controls.CommandsControl commandsControl;
        private System.Windows.Forms.TabPage readyToArmStatesTabPage;
        private Ixdalin.MAP.OPC.Server.StartParametersEditor.Controls.States2Grid readyToArmStatesControl;
        private System.Windows.Forms.TabPage statesTabPage;
        private Ixdalin.MAP.OPC.Server.StartParametersEditor.Controls.States2Grid statesControl;
        private Ixdalin.MAP.OPC.Server.StartParametersEditor.Controls.SettingGrid settingsControl;
        private System.Windows.Forms.TabPage panelsTabPage;
        private System.Windows.Forms.SplitContainer panelsSplitContainer;
        private Ixdalin.MAP.OPC.Server.StartParametersEditor.Controls.PanelControl panelControl;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage settingsTab;
        private System.Windows.Forms.ToolStripMenuItem problemsFileToolStripMenuItem;
        private System.Windows.Forms.TreeView panelsTreeView;

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed; otherwise, false.
        /// </param>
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
        ///     Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addPanelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelDetailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deletePanelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modifyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.problemsFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.saveProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.demoModeStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.tpCommands = new System.Windows.Forms.TabPage();
            this.readyToArmStatesTabPage = new System.Windows.Forms.TabPage();
            this.statesTabPage = new System.Windows.Forms.TabPage();
            this.panelsTabPage = new System.Windows.Forms.TabPage();
            this.panelsSplitContainer = new System.Windows.Forms.SplitContainer();
            this.panelsTreeView = new System.Windows.Forms.TreeView();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.settingsTab = new System.Windows.Forms.TabPage();
            this.panelControl = new Ixdalin.MAP.OPC.Server.StartParametersEditor.Controls.PanelControl();
            this.statesControl = new Ixdalin.MAP.OPC.Server.StartParametersEditor.Controls.States2Grid();
            this.readyToArmStatesControl = new Ixdalin.MAP.OPC.Server.StartParametersEditor.Controls.States2Grid();
            this.commandsControl = new Ixdalin.MAP.OPC.Server.StartParametersEditor.Controls.CommandsControl();
            this.settingsControl = new Ixdalin.MAP.OPC.Server.StartParametersEditor.Controls.SettingGrid();
            this.mainMenu.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.tpCommands.SuspendLayout();
            this.readyToArmStatesTabPage.SuspendLayout();
            this.statesTabPage.SuspendLayout();
            this.panelsTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelsSplitContainer)).BeginInit();
            this.panelsSplitContainer.Panel1.SuspendLayout();
            this.panelsSplitContainer.Panel2.SuspendLayout();
            this.panelsSplitContainer.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.settingsTab.SuspendLayout();
            this.SuspendLayout();

            // mainMenu
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.fileToolStripMenuItem,
                this.panelsToolStripMenuItem,
                this.statesToolStripMenuItem,
                this.configurationToolStripMenuItem });
            this.mainMenu.Location = new System.Drawing.Point(0, 0);
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.Size = new System.Drawing.Size(867, 24);
            this.mainMenu.TabIndex = 0;
            this.mainMenu.Text = "menuStrip1";

            // fileToolStripMenuItem
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.openToolStripMenuItem,
                this.saveToolStripMenuItem,
                this.saveAsToolStripMenuItem,
                this.toolStripSeparator1,
                this.closeToolStripMenuItem });
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";

            // openToolStripMenuItem
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O;
            this.openToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.openToolStripMenuItem.Text = "&Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.OnOpenMenuItemClick);

            // saveToolStripMenuItem
            this.saveToolStripMenuItem.Enabled = false;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.OnSaveMenuItemClick);

            // saveAsToolStripMenuItem
            this.saveAsToolStripMenuItem.Enabled = false;
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.saveAsToolStripMenuItem.Text = "Save as ..";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.OnSaveAsMenuItemClick);

            // toolStripSeparator1
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(145, 6);

            // closeToolStripMenuItem
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4;
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.closeToolStripMenuItem.Text = "E&xit";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.OnCloseMenuItemClick);

            // panelsToolStripMenuItem
            this.panelsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.addPanelToolStripMenuItem,
                this.deletePanelToolStripMenuItem,
                this.panelDetailsToolStripMenuItem });
            this.panelsToolStripMenuItem.Enabled = false;
            this.panelsToolStripMenuItem.Name = "panelsToolStripMenuItem";
            this.panelsToolStripMenuItem.Size = new System.Drawing.Size(53, 20);
            this.panelsToolStripMenuItem.Text = "&Panels";

            // addPanelToolStripMenuItem
            this.addPanelToolStripMenuItem.Name = "addPanelToolStripMenuItem";
            this.addPanelToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.addPanelToolStripMenuItem.Text = "&Add panel";
            this.addPanelToolStripMenuItem.Click += new System.EventHandler(this.OnAddPanelMenuItemClick);

            // deletePanelToolStripMenuItem
            this.deletePanelToolStripMenuItem.Name = "deletePanelToolStripMenuItem";
            this.deletePanelToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.deletePanelToolStripMenuItem.Text = "&Delete panel";
            this.deletePanelToolStripMenuItem.Click += new System.EventHandler(this.OnDeletePanelMenuItemClick);

            // panelDetailsToolStripMenuItem
            this.panelDetailsToolStripMenuItem.Name = "panelDetailsToolStripMenuItem";
            this.panelDetailsToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.panelDetailsToolStripMenuItem.Text = "&Panel Details";
            this.panelDetailsToolStripMenuItem.Click += new System.EventHandler(this.OnPanelDetailsMenuItemClick);

            // statesToolStripMenuItem
            this.statesToolStripMenuItem.Name = "statesToolStripMenuItem";
            this.statesToolStripMenuItem.Size = new System.Drawing.Size(50, 20);
            this.statesToolStripMenuItem.Text = "St&ates";
            this.statesToolStripMenuItem.Visible = false;

            // configurationToolStripMenuItem
            this.configurationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.modifyToolStripMenuItem,
                this.problemsFileToolStripMenuItem });
            this.configurationToolStripMenuItem.Name = "configurationToolStripMenuItem";
            this.configurationToolStripMenuItem.Size = new System.Drawing.Size(93, 20);
            this.configurationToolStripMenuItem.Text = "&Configuration";

            // modifyToolStripMenuItem
            this.modifyToolStripMenuItem.Enabled = false;
            this.modifyToolStripMenuItem.Name = "modifyToolStripMenuItem";
            this.modifyToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.modifyToolStripMenuItem.Text = "&Modify license key";
            this.modifyToolStripMenuItem.Click += new System.EventHandler(this.OnLicenseKeyModifyClick);

            // problemsFileToolStripMenuItem
            this.problemsFileToolStripMenuItem.Name = "problemsFileToolStripMenuItem";
            this.problemsFileToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.problemsFileToolStripMenuItem.Text = "&Problems file";
            this.problemsFileToolStripMenuItem.Click += new System.EventHandler(this.OnProblemsFileClick);

            // statusStrip
            this.statusStrip.BackColor = System.Drawing.SystemColors.Control;
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.statusLabel,
                this.saveProgressBar,
                this.demoModeStatusLabel });
            this.statusStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.statusStrip.Location = new System.Drawing.Point(0, 491);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(867, 22);
            this.statusStrip.SizingGrip = false;
            this.statusStrip.TabIndex = 1;
            this.statusStrip.Text = "statusStrip";

            // statusLabel
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(0, 17);

            // saveProgressBar
            this.saveProgressBar.Name = "saveProgressBar";
            this.saveProgressBar.Size = new System.Drawing.Size(100, 16);

            // demoModeStatusLabel
            this.demoModeStatusLabel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.demoModeStatusLabel.ForeColor = System.Drawing.Color.Red;
            this.demoModeStatusLabel.Margin = new System.Windows.Forms.Padding(0, 3, 5, 2);
            this.demoModeStatusLabel.Name = "demoModeStatusLabel";
            this.demoModeStatusLabel.Size = new System.Drawing.Size(0, 17);

            // tpCommands
            this.tpCommands.Controls.Add(this.commandsControl);
            this.tpCommands.Location = new System.Drawing.Point(4, 22);
            this.tpCommands.Name = "tpCommands";
            this.tpCommands.Padding = new System.Windows.Forms.Padding(3);
            this.tpCommands.Size = new System.Drawing.Size(859, 441);
            this.tpCommands.TabIndex = 3;
            this.tpCommands.Text = "Commands";
            this.tpCommands.UseVisualStyleBackColor = true;

            // readyToArmStatesTabPage
            this.readyToArmStatesTabPage.Controls.Add(this.readyToArmStatesControl);
            this.readyToArmStatesTabPage.Location = new System.Drawing.Point(4, 22);
            this.readyToArmStatesTabPage.Name = "readyToArmStatesTabPage";
            this.readyToArmStatesTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.readyToArmStatesTabPage.Size = new System.Drawing.Size(859, 441);
            this.readyToArmStatesTabPage.TabIndex = 2;
            this.readyToArmStatesTabPage.Text = "Ready to arm states";
            this.readyToArmStatesTabPage.UseVisualStyleBackColor = true;

            // statesTabPage
            this.statesTabPage.Controls.Add(this.statesControl);
            this.statesTabPage.Location = new System.Drawing.Point(4, 22);
            this.statesTabPage.Name = "statesTabPage";
            this.statesTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.statesTabPage.Size = new System.Drawing.Size(859, 441);
            this.statesTabPage.TabIndex = 1;
            this.statesTabPage.Text = "States";
            this.statesTabPage.UseVisualStyleBackColor = true;

            // panelsTabPage
            this.panelsTabPage.Controls.Add(this.panelsSplitContainer);
            this.panelsTabPage.Location = new System.Drawing.Point(4, 22);
            this.panelsTabPage.Name = "panelsTabPage";
            this.panelsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.panelsTabPage.Size = new System.Drawing.Size(859, 441);
            this.panelsTabPage.TabIndex = 0;
            this.panelsTabPage.Text = "Panels";
            this.panelsTabPage.UseVisualStyleBackColor = true;

            // panelsSplitContainer
            this.panelsSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelsSplitContainer.Location = new System.Drawing.Point(3, 3);
            this.panelsSplitContainer.Name = "panelsSplitContainer";
            this.panelsSplitContainer.Panel1.Controls.Add(this.panelsTreeView);
            this.panelsSplitContainer.Panel2.Controls.Add(this.panelControl);
            this.panelsSplitContainer.Size = new System.Drawing.Size(853, 435);
            this.panelsSplitContainer.SplitterDistance = 283;
            this.panelsSplitContainer.TabIndex = 0;

            // panelsTreeView
            this.panelsTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelsTreeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.panelsTreeView.HideSelection = false;
            this.panelsTreeView.Location = new System.Drawing.Point(0, 0);
            this.panelsTreeView.Name = "panelsTreeView";
            this.panelsTreeView.Size = new System.Drawing.Size(283, 435);
            this.panelsTreeView.TabIndex = 1;
            this.panelsTreeView.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.panelsTreeView_DrawNode);
            this.panelsTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnPanelsTreeViewAfterSelect);
            this.panelsTreeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnPanelsTreeViewKeyDown);

            // tabControl
            this.tabControl.Controls.Add(this.panelsTabPage);
            this.tabControl.Controls.Add(this.statesTabPage);
            this.tabControl.Controls.Add(this.readyToArmStatesTabPage);
            this.tabControl.Controls.Add(this.tpCommands);
            this.tabControl.Controls.Add(this.settingsTab);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 24);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(867, 467);
            this.tabControl.TabIndex = 2;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.OnSelectedTabChanged);

            // settingsTab
            this.settingsTab.Controls.Add(this.settingsControl);
            this.settingsTab.Location = new System.Drawing.Point(4, 22);
            this.settingsTab.Name = "settingsTab";
            this.settingsTab.Size = new System.Drawing.Size(859, 441);
            this.settingsTab.TabIndex = 4;
            this.settingsTab.Text = "Settings";
            this.settingsTab.UseVisualStyleBackColor = true;

            // panelControl
            this.panelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl.IsNewPanel = false;
            this.panelControl.Location = new System.Drawing.Point(0, 0);
            this.panelControl.Name = "panelControl";
            this.panelControl.Size = new System.Drawing.Size(566, 435);
            this.panelControl.TabIndex = 0;

            // statesControl
            this.statesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statesControl.Location = new System.Drawing.Point(3, 3);
            this.statesControl.Name = "statesControl";
            this.statesControl.Size = new System.Drawing.Size(853, 435);
            this.statesControl.TabIndex = 0;

            // readyToArmStatesControl
            this.readyToArmStatesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.readyToArmStatesControl.Location = new System.Drawing.Point(3, 3);
            this.readyToArmStatesControl.Name = "readyToArmStatesControl";
            this.readyToArmStatesControl.Size = new System.Drawing.Size(853, 435);
            this.readyToArmStatesControl.TabIndex = 0;

            // commandsControl
            this.commandsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.commandsControl.Location = new System.Drawing.Point(3, 3);
            this.commandsControl.Name = "commandsControl";
            this.commandsControl.Size = new System.Drawing.Size(853, 435);
            this.commandsControl.TabIndex = 0;

            // settingsControl
            this.settingsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.settingsControl.Location = new System.Drawing.Point(0, 0);
            this.settingsControl.Name = "settingsControl";
            this.settingsControl.Size = new System.Drawing.Size(859, 441);
            this.settingsControl.TabIndex = 0;

            // MainForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(867, 513);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.mainMenu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mainMenu;
            this.Name = "MainForm";
            this.Text = "Start Parameters Editor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.tpCommands.ResumeLayout(false);
            this.readyToArmStatesTabPage.ResumeLayout(false);
            this.statesTabPage.ResumeLayout(false);
            this.panelsTabPage.ResumeLayout(false);
            this.panelsSplitContainer.Panel1.ResumeLayout(false);
            this.panelsSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelsSplitContainer)).EndInit();
            this.panelsSplitContainer.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.settingsTab.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
