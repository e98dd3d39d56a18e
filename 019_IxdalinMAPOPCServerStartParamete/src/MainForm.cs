/*
 * Main window of an editor for an XML start-parameters document. Opening a file loads the document
 * once into lists of settings, panels, states, ready-to-arm states and commands, in that order,
 * because the "use tree view" setting decides how the panel tree is shaped. Each list is shown in
 * its own tab control; every control's DataChanged event sets the single form-wide dirty flag and
 * refreshes which menu items are enabled. Saving first drops panels whose configuration folder
 * lacks ld_all_cfg_001.xml. The rest is written section by section back into the same XmlDocument,
 * saving the file after each section, either inline or on a BackgroundWorker when the remaining
 * panels' configuration files total over 5000 kB. The panels tree view and lastSelectedPanelNode
 * track which panel panelControl is editing, and are rebuilt and reselected after every save.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Ixdalin.MAP.Interface;
using Ixdalin.MAP.OPC.Server.StartParametersEditor.Controls;
using Ixdalin.MAP.OPC.Server.StartParametersEditor.Objects;
using Ixdalin.MAP.OPC.Server.StartParametersEditor.Properties;
using Ixdalin.MAP.OPC.Server.StartParametersEditor.Subforms;
using Ixdalin.MAP.OPC.Server.StartParametersEditor.Utilities;
using Ixdalin.Utilities.LicenseKeyChecker.Implementations;
using Panel = Ixdalin.MAP.Interface.Panel;

namespace Ixdalin.MAP.OPC.Server.StartParametersEditor
{
    using System.Configuration;

    using log4net;

    public partial class MainForm : Form
    {
        #region Fields

        /// <summary>
        ///     The logger.
        /// </summary>
        private readonly ILog logger;

        /// <summary>
        ///     The bgw.
        /// </summary>
        private BackgroundWorker bgw;

        /// <summary>
        ///     Holder for commands
        /// </summary>
        private List<Command> commands;

        /// <summary>
        ///     The dirty.
        /// </summary>
        private bool dirty;

        /// <summary>
        ///     The doc.
        /// </summary>
        private XmlDocument doc;

        /// <summary>
        ///     The file name.
        /// </summary>
        private string fileName;

        /// <summary>
        ///     The license number.
        /// </summary>
        private string licenseNumber;

        /// <summary>
        ///     The panels.
        /// </summary>
        private List<Panel> panels;

        /// <summary>
        ///     The ready 2 arm states.
        /// </summary>
        private List<State> ready2ArmStates;

        /// <summary>
        ///     The settings.
        /// </summary>
        private List<Setting> settings;

        /// <summary>
        ///     The states.
        /// </summary>
        private List<State> states;

        /// <summary>
        ///     The use tree view.
        /// </summary>
        private bool useTreeView;

        /// <summary>
        ///     Holder for last selected panel tree view node.
        /// </summary>
        private TreeNode lastSelectedPanelNode;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="MainForm" /> class.
        /// </summary>
        public MainForm()
        {
            // The logger is created before InitializeComponent so that it exists before any
            // control is built.
            logger = LogManager.GetLogger(typeof(MainForm));
            InitializeComponent();
            dirty = false;
            // The status strip uses HorizontalStackWithOverflow, so right alignment places the
            // demo-mode label and the progress bar at the right end, after statusLabel.
            demoModeStatusLabel.Alignment = ToolStripItemAlignment.Right;
            saveProgressBar.Alignment = ToolStripItemAlignment.Right;
            // The panel editor stays disabled until a file with at least one panel is loaded;
            // OpenFile and EnablePanelControls turn it back on.
            panelControl.Enabled = false;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The get commands from xml.
        /// </summary>
        /// <param name="commandsNode">
        /// The commands node.
        /// </param>
        /// <returns>
        /// The <see cref="List{Command}"/>.
        /// </returns>
        private static List<Command> GetCommandsFromXml(XmlNode commandsNode)
        {
            // Each child of the commands node is a command-type element, and its children are the
            // commands of that type, so the element name becomes CommandType.
            var cmds = new List<Command>();

            // The attribute lookups below return null for a missing attribute, so reading .Value
            // then throws; FillCommands runs inside OpenFile's try block, which reports it in the
            // status bar.
            foreach (XmlNode commandTypeNode in commandsNode.ChildNodes)
            {
                // A type element with commands yields one Command per child; an empty type element
                // still yields a single placeholder so the type is not lost on save.
                if (commandTypeNode.HasChildNodes)
                {
                    foreach (XmlNode commandNode in commandTypeNode.ChildNodes)
                    {
                        var cmd = new Command
                                      {
                                          CommandType = commandTypeNode.Name,
                                          Description = commandNode.Attributes["description"].Value,
                                          DisplayName = commandNode.Attributes["displayname"].Value,
                                          Name = commandNode.Attributes["name"].Value
                                      };

                        // Get parameters if there are any
                        if (commandNode.HasChildNodes)
                        {
                            // Parameters is only created when the command has children, so
                            // commands without parameters keep whatever default Command gives it.
                            cmd.Parameters = new List<Parameter>();

                            // Only the first child is read as the parameters container; any
                            // further children of the command are ignored.
                            var paramNode = commandNode.ChildNodes[0]; // => <parameters />
                            var paramNodes = paramNode.ChildNodes.Cast<XmlNode>();
                            // Select is lazy; the Parameter objects are built when the foreach
                            // below enumerates them.
                            var parameters = paramNodes.Select(
                                xmlNode => new Parameter
                                               {
                                                   Description = xmlNode.Attributes["description"].Value,
                                                   DisplayName = xmlNode.Attributes["displayname"].Value,
                                                   Name = xmlNode.Attributes["name"].Value,
                                                   ValueType = xmlNode.Attributes["valuetype"].Value
                                               });
                            foreach (Parameter parameter in parameters)
                            {
                                cmd.Parameters.Add(parameter);
                            }
                        }

                        cmds.Add(cmd);
                    }
                }
                else
                {
                    // Placeholder for an empty type element: only the type name is kept and the
                    // other text fields are empty strings.
                    var cmd = new Command
                                  {
                                      CommandType = commandTypeNode.Name,
                                      Description = string.Empty,
                                      DisplayName = string.Empty,
                                      Name = string.Empty
                                  };

                    cmds.Add(cmd);
                }
            }

            return cmds;
        }

        /// <summary>
        /// The get panel cfg file size.
        /// </summary>
        /// <param name="configDir">
        /// The config dir.
        /// </param>
        /// <returns>
        /// The <see cref="long"/>.
        /// </returns>
        private static long GetPanelCfgFileSize(string configDir)
        {
            // Builds the folder path for one panel; its result feeds ShowProgressbar's size total.
            var path = configDir;
            // A path with a colon, as in a drive letter, is taken as absolute; any other path is
            // resolved against the folder of the executing assembly.
            if (!configDir.Contains(":"))
            {
                // If it does not contain a colon it means, that it is a relative path and needs adding.
                path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), configDir);
            }

            // The size is in whole kilobytes: a 5,300,000-byte file gives 5175.
            var info = new FileInfo(Path.Combine(path, "ld_all_cfg_001.xml"));
            // FileInfo.Length throws FileNotFoundException for an absent file; Save calls this
            // only after CheckNotExistingConfigFolders has removed panels lacking the file.
            return info.Length / 1024;
        }

        /// <summary>
        /// The show progressbar.
        /// </summary>
        /// <param name="panels2Save">
        /// The panels 2 save.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private static bool ShowProgressbar(IEnumerable<Panel> panels2Save)
        {
            // Returns true when the panels about to be saved are large enough to warrant the
            // background save with a marquee bar.
            var result = false;

            // If size > 5MB show progress bar
            var size = panels2Save.Aggregate(0, (current, panel) => checked((int)(current + GetPanelCfgFileSize(panel.ConfigDir))));

            // The sum is in kilobytes, so the cut-off is 5000 kB: panels of 3000 kB and 2500 kB
            // give 5500 and use the worker, while 3000 and 1900 give 4900 and save inline. The
            // checked cast throws OverflowException if the total exceeds int range.
            if (size > 5000)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// The bgw do work.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void BgwDoWork(object sender, DoWorkEventArgs e)
        {
            // Change Thread to UISyncContext if we are not on that thread
            // http://stackoverflow.com/questions/661561/how-do-i-update-the-gui-from-another-thread-in-c
            if (saveProgressBar.GetCurrentParent().InvokeRequired)
            {
                // DoWork runs on a pool thread, so the call is marshalled to the strip's thread;
                // SetProgressBarStyle also sets the wait cursor and disables the whole form until
                // the save ends.
                saveProgressBar.GetCurrentParent().Invoke(new Action<ProgressBarStyle>(SetProgressBarStyle), ProgressBarStyle.Marquee);
            }

            // The argument is the BgwArgument built in Save, carrying the target path and the
            // panels left after skipping missing folders.
            var args = e.Argument as BgwArgument;
            // Same order as the inline path in Save: every Save method writes the whole document
            // to the file, so the last write contains all four sections.
            SavePanels(args.FileName, args.Panels2Save);
            SaveStates(args.FileName);
            SaveCommands(args.FileName);
            SaveSettings(args.FileName);

            // The path is handed on to BgwWorkerCompleted, which shows it in the status bar.
            e.Result = args.FileName;
        }

        /// <summary>
        /// The bgw worker completed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void BgwWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception thrown in DoWork arrives here in e.Error; e.Result cannot be read in
            // that case, so the error branch returns before SetSaveStatus.
            if (e.Error != null)
            {
                // Undoes what SetProgressBarStyle did; the dirty flag stays set so the user can
                // try again.
                Enabled = true;
                saveProgressBar.Style = ProgressBarStyle.Blocks;
                Cursor = Cursors.Default;
                statusLabel.Text = string.Format(Resources.SavingErrorString, e.Error.Message);
                return;
            }

            // Success re-enables the form and clears the dirty flag in SetSaveStatus.
            SetSaveStatus(e.Result.ToString());
        }

        /// <summary>
        /// The check dirty file.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool CheckDirtyFile()
        {
            // Returns true when the caller must stop (close or open is abandoned) and false when
            // it may go on.
            var result = false;
            DialogResult dialogResult = MessageBox.Show(
                               this, 
                               Resources.FileModifiedSaveQuestion, 
                               Resources.MessageBoxCaptionQuestion, 
                               MessageBoxButtons.YesNoCancel, 
                               MessageBoxIcon.Question);

            if (dialogResult == DialogResult.Yes)
            {
                // Yes saves to the current file and stops only if the save fails. A save moved to
                // the background makes Save return true at once, before writing ends.
                result = !SaveData(false);
            }

            // Cancel stops the caller; No leaves result false, so the caller goes on and the
            // unsaved edits are discarded.
            if (dialogResult == DialogResult.Cancel)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// The check double names.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool CheckDoubleNames()
        {
            // True when another panel has the same name as the panel in the editor; with zero or
            // one panels no duplicate is possible.
            var result = false;

            // The current panel is excluded by reference and names are compared with ==, which is
            // case-sensitive: panels "A" and "B", with B renamed to "A", give true, while renaming
            // it to "a" gives false.
            if (panels.Count > 1)
            {
                // http://stackoverflow.com/questions/2826841/does-c-have-a-linq-equivalent-of-any
                result =
                    panels.Any(panel => panel != panelControl.CurrentPanel && panel.Name == panelControl.CurrentPanel.Name);
            }

            return result;
        }

        /// <summary>
        /// The check not existing config folders.
        /// </summary>
        /// <returns>
        /// The <see cref="List{Panel}"/>.
        /// </returns>
        private List<Panel> CheckNotExistingConfigFolders()
        {
            // Collects the panels that Save must skip; along the way it rewrites relative
            // ConfigDir values into full paths.
            var panels2Check = new List<Panel>();
            foreach (var panel in panels)
            {
                var configDir = panel.ConfigDir;

                // A blank folder can never hold the configuration file, so the panel is skipped
                // without touching the disk.
                if (string.IsNullOrWhiteSpace(configDir))
                {
                    panels2Check.Add(panel);
                    continue;
                }

                // A folder not found as given is resolved relative to the directory of the entry
                // assembly.
                if (Directory.Exists(configDir) == false)
                {
                    configDir = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), panel.ConfigDir);
                }

                // The resolved path is written back to the panel and passed to panelControl, so
                // later steps and the editor see the full path.
                if (panel.ConfigDir != configDir)
                {
                    panel.ConfigDir = configDir;
                    panelControl.SetConfigDir(configDir, false);
                }

                // A folder without ld_all_cfg_001.xml is also skipped; this keeps
                // GetPanelCfgFileSize from reaching a missing file.
                if (File.Exists(Path.Combine(configDir, "ld_all_cfg_001.xml")) == false)
                {
                    panels2Check.Add(panel);
                }
            }

            return panels2Check;
        }

        /// <summary>
        /// The enable controls.
        /// </summary>
        private void EnableControls()
        {
            // Called after every load and every edit so menu state always follows the dirty flag
            // and the loaded file.
            EnablePanelControls();

            // Save is offered only while there are unsaved edits; Save as is offered whenever this
            // runs.
            saveToolStripMenuItem.Enabled = dirty;
            saveAsToolStripMenuItem.Enabled = true;
            // License editing writes straight to fileName, so it needs a loaded file.
            modifyToolStripMenuItem.Enabled = !string.IsNullOrEmpty(fileName);
        }

        /// <summary>
        /// Also called on every tab change, so the Panels menu and editor are live only while the
        /// Panels tab is shown.
        /// </summary>
        private void EnablePanelControls()
        {
            // Tabs are compared by Name, and nothing is enabled until a file has been opened.
            if (!string.IsNullOrEmpty(fileName) && tabControl.SelectedTab.Name == panelsTabPage.Name)
            {
                panelsToolStripMenuItem.Enabled = true;
                // Delete needs a panel to act on; Add panel stays available even when the list is
                // empty.
                deletePanelToolStripMenuItem.Enabled = panels.Count > 0;

                panelControl.Enabled = panels.Count > 0;
            }
            else
            {
                panelsToolStripMenuItem.Enabled = false;
                panelControl.Enabled = false;
            }
        }

        /// <summary>
        /// The fill commands.
        /// </summary>
        private void FillCommands()
        {
            // Remove whatever is in and add again ... 
            commandsControl.DataChanged -= OnCommandsControlsDataChanged;

            // Commands live under mapopc/commands, one child element per command type.
            var commandsNode = doc.SelectSingleNode("mapopc/commands");
            // A missing or empty commands section gives an empty list and a warning, but loading
            // goes on.
            if (commandsNode != null && commandsNode.HasChildNodes)
            {
                commands = GetCommandsFromXml(commandsNode);
            }
            else
            {
                commands = new List<Command>();
                MessageBox.Show(this, Resources.MissingCommandsInXml, Resources.MessageboxAttentionCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // The grid gets the list while the handler is detached, so loading does not set the
            // dirty flag; detaching first also keeps one subscription after repeated opens.
            commandsControl.Commands = commands;
            commandsControl.DataChanged += OnCommandsControlsDataChanged;
        }

        /// <summary>
        /// The fill panels tree view.
        /// </summary>
        /// <param name="panelNodes">
        /// The panel nodes.
        /// </param>
        /// <param name="withAttributes">
        /// The with attributes.
        /// </param>
        private void FillPanelsTreeView(IEnumerable panelNodes, bool withAttributes = true)
        {
            // Builds Panel objects from the XML nodes; withAttributes comes from FillPanels and is
            // the same for every panel in the file.
            var panelList =
                panelNodes.Cast<XmlNode>().Select(panelNode => new Panel(panelNode, withAttributes)).ToList();

            foreach (var panel in panelList)
            {
                // Appends to the list that FillPanels has just reset, keeping the list and the
                // tree in the same order.
                panels.Add(panel);
                var areaNodes = new List<TreeNode>();
                TreeNode panelNode;
                // With "use tree view" the tree has three levels, panel, area, device; otherwise
                // areas and devices are siblings under the panel. For panel P with area A1 holding
                // D1 and D2: tree mode gives P > A1 > D1, D2, flat mode gives P > A1, D1, D2.
                if (useTreeView)
                {
                    foreach (var area in panel.Areas)
                    {
                        var deviceNodes = new List<TreeNode>();
                        foreach (var device in area.ChildDevices)
                        {
                            var deviceNode = new TreeNode(device.Name) { Tag = device };
                            deviceNodes.Add(deviceNode);
                        }

                        // Each node's Tag holds its object, which lets DeletePanel and the
                        // AfterSelect handler tell panel nodes from area and device nodes.
                        var areaNode = new TreeNode(area.Name, deviceNodes.ToArray()) { Tag = area };
                        areaNodes.Add(areaNode);
                    }

                    panelNode = new TreeNode(panel.Name, areaNodes.ToArray()) { Tag = panel };
                }
                else
                {
                    var deviceNodes = new List<TreeNode>();
                    foreach (var area in panel.Areas)
                    {
                        var areaNode = new TreeNode(area.Name) { Tag = area };
                        deviceNodes.Add(areaNode);

                        foreach (var device in area.ChildDevices)
                        {
                            var deviceNode = new TreeNode(device.Name) { Tag = device };
                            deviceNodes.Add(deviceNode);
                        }
                    }

                    panelNode = new TreeNode(panel.Name, deviceNodes.ToArray()) { Tag = panel };
                }

                panelsTreeView.Nodes.Add(panelNode);
            }
        }

        /// <summary>
        /// The fill panels.
        /// </summary>
        private void FillPanels(bool setFirstSelectedNode = true)
        {
            // SavePanels can run this on the background worker, so the call is moved to the UI
            // thread before the tree is touched.
            if (panelsTreeView.InvokeRequired)
            {
                Invoke((MethodInvoker)delegate { FillPanels(setFirstSelectedNode); });
                return;
            }

            // Tree and list are both rebuilt from the document, so panels hold fresh objects after
            // each call.
            panelsTreeView.Nodes.Clear();

            XmlNodeList panelNodes = doc.SelectNodes("mapopc/panels/panel");
            panels = new List<Panel>();
            if (panelNodes != null && panelNodes.Count > 0)
            {
                // Only the first panel node is checked for an ipaddress attribute, and the answer
                // is used for every panel in the file.
                if (panelNodes[0].Attributes["ipaddress"] == null)
                {
                    FillPanelsTreeView(panelNodes, false);
                }
                else
                {
                    FillPanelsTreeView(panelNodes);
                }
            }

            // The non-short-circuit & evaluates both operands; selecting the first node raises
            // AfterSelect, which loads that panel into panelControl. SavePanels passes false so
            // RestorePanels can reselect the previously shown panel instead.
            if (panelsTreeView.Nodes.Count > 0 & setFirstSelectedNode)
            {
                var firstNode = panelsTreeView.Nodes[0];
                panelsTreeView.SelectedNode = firstNode;
            }
        }

        /// <summary>
        /// The fill ready to arm states.
        /// </summary>
        private void FillReadyToArmStates()
        {
            // Both state grids report through OnStatesControlDataChanged; it is detached while
            // loading so filling the grid does not mark the file dirty.
            readyToArmStatesControl.DataChanged -= OnStatesControlDataChanged;

            var ready2ArmStatesNodes = doc.SelectNodes("mapopc/readytoarmstates/readytoarmstate");
            if (ready2ArmStatesNodes != null)
            {
                // Convert.ToInt32 throws FormatException for a non-integer value; during OpenFile
                // that is caught and shown as a loading error.
                ready2ArmStates = ready2ArmStatesNodes.Cast<XmlNode>().Select(
                    ready2ArmStateNode =>
                    new State { Name = ready2ArmStateNode.Attributes["name"].Value, Value = Convert.ToInt32(ready2ArmStateNode.Attributes["value"].Value) })
                    .ToList();

                readyToArmStatesControl.States = ready2ArmStates;
            }

            readyToArmStatesControl.DataChanged += OnStatesControlDataChanged;
        }

        /// <summary>
        /// The fill settings.
        /// </summary>
        private void FillSettings()
        {
            // Settings must load before panels: the loop below sets useTreeView, which
            // FillPanelsTreeView reads.
            settingsControl.DataChanged -= OnSettingsControlDataChanged;
            XmlNodeList settingsNodes = doc.SelectNodes("mapopc/settings/setting");
            if (settingsNodes != null)
            {
                var settingsList = new List<Setting>();
                foreach (XmlNode node in settingsNodes)
                {
                    // The name match is exact and case-sensitive; Convert.ToBoolean accepts "true"
                    // or "false" in any case and throws FormatException for other text.
                    if (node.Attributes["name"].Value == "use tree view")
                    {
                        this.useTreeView = Convert.ToBoolean(node.Attributes["value"].Value);
                    }

                    settingsList.Add(
                        new Setting { Name = node.Attributes["name"].Value, Value = node.Attributes["value"].Value });
                }

                // SaveSettings later writes whatever list this field holds.
                settings = settingsList;
                settingsControl.Setting = settings;
            }

            settingsControl.DataChanged += OnSettingsControlDataChanged;
        }

        /// <summary>
        /// The fill states.
        /// </summary>
        private void FillStates()
        {
            // Same pattern as FillReadyToArmStates: detach, load name/value pairs from
            // mapopc/states/state, reattach.
            statesControl.DataChanged -= OnStatesControlDataChanged;

            var statesNodes = doc.SelectNodes("mapopc/states/state");
            if (statesNodes != null)
            {
                states = statesNodes.Cast<XmlNode>().Select(
                    stateNode =>
                    new State { Name = stateNode.Attributes["name"].Value, Value = Convert.ToInt32(stateNode.Attributes["value"].Value) })
                    .ToList();

                statesControl.States = states;
            }

            statesControl.DataChanged += OnStatesControlDataChanged;
        }

        /// <summary>
        /// Method to add panel.
        /// </summary>
        /// <param name="sender">
        /// Source of the event.
        /// </param>
        /// <param name="e">
        /// Event details.
        /// </param>
        private void OnAddPanelMenuItemClick(object sender, EventArgs e)
        {
            // The default name counts existing panels, so with three panels the new one is
            // "Panel_4"; the other values are the fixed defaults every new panel starts with.
            var newPanel = new Panel
                               {
                                   Name = string.Format("Panel_{0}", panels.Count + 1),
                                   UserName = "000003", 
                                   Password = "999999", 
                                   UserdatabasePort = 6794, 
                                   RealtimePort = 6793
                               };

            // Setting SelectedNode below raises AfterSelect, which assigns the panel again,
            // records lastSelectedPanelNode and attaches the DataChanged handler.
            panelControl.CurrentPanel = newPanel;
            panels.Add(newPanel);
            // A new panel has no areas yet, so its node has no children in either tree mode.
            var panelNode = new TreeNode(newPanel.Name) { Tag = newPanel };
            panelsTreeView.Nodes.Add(panelNode);
            panelsTreeView.SelectedNode = panelNode;
            statusLabel.Text = string.Format(Resources.StatusMessage, Path.GetFileName(fileName), "Added new panel!");
            // The panel exists only in memory until Save writes it into the document.
            dirty = true;
            panelControl.Enabled = true;
            EnableControls();
        }

        /// <summary>
        /// The OnPanelDetailsMenuItemClick event handler.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnPanelDetailsMenuItemClick(object sender, EventArgs e)
        {
            // The details dialog is modal and only receives the current file path.
            new PanelDetails { FilePath = fileName }.ShowDialog();
        }

        /// <summary>
        /// The OnCloseMenuItemClick event handler.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnCloseMenuItemClick(object sender, EventArgs e)
        {
            // Closing goes through OnFormClosing, so unsaved edits and a running save are handled
            // there.
            Close();
        }

        /// <summary>
        /// The OnCommandsControlsDataChanged event handler.
        /// </summary>
        /// <param name="result">
        /// The result.
        /// </param>
        private void OnCommandsControlsDataChanged(bool result)
        {
            // The form keeps one flag for all tabs, so the last value any control reports wins.
            dirty = result;
            EnableControls();
        }

        /// <summary>
        /// The OnDeletePanelMenuItemClick event handler.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnDeletePanelMenuItemClick(object sender, EventArgs e)
        {
            // The menu item and the Delete key both go through DeletePanel.
            DeletePanel(sender);
        }

        /// <summary>
        /// The delete panel.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        private void DeletePanel(object sender)
        {
            if (panelsTreeView.SelectedNode != null)
            {
                // Only a panel node matches by reference; if an area or device node is selected,
                // nothing is deleted.
                var localPanel = panels.FirstOrDefault(panel => panel == panelsTreeView.SelectedNode.Tag);
                if (localPanel != null)
                {
                    // AfterSelect is detached while the node is removed, because removing the
                    // selected node moves the selection and would load another panel before the
                    // editor is cleared.
                    panelsTreeView.AfterSelect -= OnPanelsTreeViewAfterSelect;
                    panelsTreeView.Nodes.Remove(panelsTreeView.SelectedNode);
                    panels.Remove(localPanel);
                    panelControl.Clear();
                    panelsTreeView.AfterSelect += OnPanelsTreeViewAfterSelect;
                    if (panelsTreeView.Nodes.Count > 0)
                    {
                        // With the handler reattached, the first remaining panel is selected and
                        // explicitly loaded into the editor.
                        panelsTreeView.SelectedNode = panelsTreeView.Nodes[0];
                        OnPanelsTreeViewAfterSelect(sender, new TreeViewEventArgs(panelsTreeView.Nodes[0]));
                    }
                    else
                    {
                        // With no panels left, the editor gets an empty Panel so CurrentPanel is
                        // not left pointing at the deleted one.
                        panelControl.CurrentPanel = new Panel();
                    }

                    statusLabel.Text = string.Format(Resources.StatusMessage, Path.GetFileName(fileName), "Deleted panel!");
                    dirty = true;
                    // The editor is disabled once the last panel is gone, matching
                    // EnablePanelControls.
                    if (panels.Count == 0)
                    {
                        panelControl.Enabled = false;
                    }

                    EnableControls();
                }
            }
        }

        /// <summary>
        /// The OnFormClosing event handler.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // The save prompt appears only with unsaved edits; CheckDirtyFile returning true
            // (Cancel, or a failed save) keeps the form open.
            if (dirty && CheckDirtyFile())
            {
                e.Cancel = true;
            }
            else if (bgw != null && bgw.IsBusy)
            {
                // A background save is still writing; the form closes once it has succeeded.
                e.Cancel = true;
                // Each close attempt during a save adds one more handler; if the save fails the
                // form stays open and BgwWorkerCompleted shows the error. This branch also catches
                // a save started by answering Yes to the prompt above.
                bgw.RunWorkerCompleted += (s, a) =>
                    {
                        if (a.Error == null)
                        {
                            Close();
                        }
                    };
            }
        }

        /// <summary>
        /// The OnLicenseKeyModifyClick event handler.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnLicenseKeyModifyClick(object sender, EventArgs e)
        {
            // Nothing happens if the loaded document has no license/key element.
            var licenceNode = doc.SelectSingleNode("mapopc/license/key");
            if (licenceNode != null)
            {
                var licenseKeyEditor = new LicenseKeyForm { LicenseKey = licenceNode.InnerText };
                if (licenseKeyEditor.ShowDialog(this) == DialogResult.OK)
                {
                    // The key is changed in the document and the file is saved at once. Edits held
                    // in the lists reach the document only through Save, and the dirty flag is
                    // left as it is.
                    licenceNode.InnerText = licenseKeyEditor.LicenseKey;

                    try
                    {
                        doc.Save(fileName);
                        statusLabel.Text = string.Format(Resources.StatusMessage, Path.GetFileName(fileName), "License key modified!");
                        // Re-checks the new key so the demo-mode label updates right away.
                        SetDemoModeText();
                    }
                    catch (Exception ex)
                    {
                        // A failed save is reported in both a message box and the status bar; the
                        // new key stays in the in-memory document.
                        MessageBox.Show(this, ex.Message);
                        statusLabel.Text = string.Format(Resources.StatusMessage, Path.GetFileName(fileName), string.Format("Error modifying license key: {0}", ex.Message));
                    }

                    EnableControls();
                }
            }
        }

        /// <summary>
        /// The OnOpenMenuItemClick event handler.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnOpenMenuItemClick(object sender, EventArgs e)
        {
            // With unsaved edits the user is asked first, and the file dialog opens unless
            // CheckDirtyFile asks to stop.
            if (this.dirty)
            {
                if (!CheckDirtyFile())
                {
                    this.OpenFile();
                }
            }
            else
            {
                this.OpenFile();
            }
        }

        /// <summary>
        /// The OnPanelControlDataChanged event handler.
        /// </summary>
        /// <param name="result">
        /// The result.
        /// </param>
        private void OnPanelControlDataChanged(bool result, string control)
        {
            // The flag from panelControl is taken as is, as with the other controls.
            dirty = result;
            panelControl.Reset();

            // Only an edit of the panel name box triggers the duplicate-name check and the
            // relabelling of the tree node.
            if (control == "tbPanelName")
            {
                if (CheckDoubleNames())
                {
                    // A duplicate is announced and then handed to panelControl.ReplacePanelName;
                    // the tree node keeps its old text.
                    MessageBox.Show(Resources.DoubleNameMessageBoxText);
                    panelControl.ReplacePanelName();
                }
                else
                {
                    // Both handlers are detached while the node text changes, so the relabel
                    // cannot re-enter selection or data-change handling.
                    panelsTreeView.AfterSelect -= this.OnPanelsTreeViewAfterSelect;
                    panelControl.DataChanged -= this.OnPanelControlDataChanged;
                    panelsTreeView.BeginUpdate();
                    // lastSelectedPanelNode is the node of the panel now in the editor, as
                    // recorded by OnPanelsTreeViewAfterSelect.
                    lastSelectedPanelNode.Text = panelControl.CurrentPanel.Name;
                    panelsTreeView.EndUpdate();
                    panelControl.DataChanged += this.OnPanelControlDataChanged;
                    panelsTreeView.AfterSelect += this.OnPanelsTreeViewAfterSelect;
                }
            }

            EnableControls();
        }

        /// <summary>
        /// The OnProblemsFileClick event handler.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnProblemsFileClick(object sender, EventArgs e)
        {
            // The problems-file path is kept in the application's own configuration file under the
            // problemsfile key, not in the XML document.
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            var problemsFileForm = new ProblemsFileForm { ProblemsFile = config.AppSettings.Settings["problemsfile"].Value };
            if (problemsFileForm.ShowDialog(this) == DialogResult.OK)
            {
                config.AppSettings.Settings["problemsfile"].Value = problemsFileForm.ProblemsFile;
                // Modified mode writes only changed entries; SavePanels refreshes the appSettings
                // section so it reads this new value.
                config.Save(ConfigurationSaveMode.Modified);
            }
        }

        /// <summary>
        /// Method to save the file.
        /// </summary>
        /// <param name="sender">
        /// Source of the event.
        /// </param>
        /// <param name="e">
        /// Event details.
        /// </param>
        private void OnSaveAsMenuItemClick(object sender, EventArgs e)
        {
            // Save as asks for a path first; the returned success value is not used here.
            SaveData(true);
        }

        /// <summary>
        /// The OnSaveMenuItemClick event handler.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnSaveMenuItemClick(object sender, EventArgs e)
        {
            // Writes to the file that was opened, or last chosen with Save as.
            SaveData(false);
        }

        /// <summary>
        /// The OnSelectedTabChanged event handler.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnSelectedTabChanged(object sender, EventArgs e)
        {
            // Keeps the Panels menu and editor tied to the Panels tab.
            EnablePanelControls();
        }

        /// <summary>
        /// The OnSettingsControlDataChanged event handler.
        /// </summary>
        /// <param name="result">
        /// The result.
        /// </param>
        /// <param name="setting">
        /// The setting.
        /// </param>
        private void OnSettingsControlDataChanged(bool result, Setting setting)
        {
            // Only a reported change updates useTreeView; the next save and tree rebuild then use
            // the new layout.
            if (result)
            {
                if (setting.Name == "use tree view")
                {
                    this.useTreeView = Convert.ToBoolean(setting.Value);
                }
            }

            dirty = result;
            EnableControls();
        }

        /// <summary>
        /// The OnStatesControlDataChanged event handler.
        /// </summary>
        /// <param name="result">
        /// The result.
        /// </param>
        private void OnStatesControlDataChanged(bool result)
        {
            // Shared by the states grid and the ready-to-arm states grid.
            dirty = result;
            EnableControls();
        }

        /// <summary>
        /// The open file.
        /// </summary>
        private void OpenFile()
        {
            // The dialog suggests Startparameters.xml as the file name.
            var fileDialog = new OpenFileDialog { FileName = "Startparameters.xml", Filter = Resources.FileDialogFilter };
            if (fileDialog.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    Cursor = Cursors.WaitCursor;
                    // fileName and doc are replaced before Load, so after a load error they refer
                    // to the chosen file and an empty document.
                    fileName = fileDialog.FileName;
                    doc = new XmlDocument();
                    doc.Load(fileName);
                    statusLabel.Text = string.Format(Resources.StatusMessage, Path.GetFileName(fileName), "Loaded valid xml file sucessfully!");
                    // Settings come first because FillPanels depends on useTreeView; FillPanels
                    // then selects the first panel and loads it into the editor.
                    FillSettings();
                    FillPanels();
                    FillStates();
                    FillReadyToArmStates();
                    FillCommands();
                    EnableControls();
                    // Enables the editor whenever panels exist, independent of the tab check in
                    // EnablePanelControls.
                    if (panels.Count > 0)
                    {
                        panelControl.Enabled = true;
                    }

                    // A document without license/key makes SetDemoModeText throw, which the catch
                    // below reports as a loading error.
                    SetDemoModeText();
                    panelControl.Reset();
                }
                catch (Exception ex)
                {
                    statusLabel.Text = string.Format(Resources.LoadingErrorString, ex.Message);
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// The save.
        /// </summary>
        /// <param name="file">
        /// The file.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool Save(string file)
        {
            // Returns false when an exception occurs or no panel can be saved, and true as soon as
            // a background save has started, before it finishes.
            var result = true;
            try
            {
                Cursor = Cursors.WaitCursor;

                // Besides listing panels to skip, this call rewrites relative ConfigDir values
                // into full paths.
                var panels2Check = CheckNotExistingConfigFolders();
                // A copy, so skipped panels can be dropped from the save without removing them
                // from panels.
                var panels2Save = new List<Panel>(panels);

                if (panels2Check.Count > 0)
                {
                    var localstringBuilder = new StringBuilder();
                    foreach (var panel in panels2Check)
                    {
                        // Each skipped panel adds a line of the form "Name: folder" to the message
                        // shown below.
                        localstringBuilder.AppendFormat("{0}: {1}{2}", panel.Name, panel.ConfigDir, Environment.NewLine);
                        panels2Save.Remove(panel);
                    }

                    // If every panel is skipped, the method reports failure but still shows which
                    // folders are missing.
                    if (panels2Save.Count == 0)
                    {
                        result = false;
                    }

                    MessageBox.Show(
                        this, 
                        string.Format("{0}{1}{2}", Resources.MissingConfigDirsMessageBoxTest, Environment.NewLine, localstringBuilder), 
                        Resources.MessageBoxInformationCaption);
                }

                if (panels2Save.Count > 0)
                {
                    // Above 5000 kB of configuration files the save runs on a BackgroundWorker
                    // with a marquee bar; otherwise it runs here and blocks the UI.
                    if (ShowProgressbar(panels2Save))
                    {
                        // Background worker is used if file size is > 5MB
                        bgw = new BackgroundWorker();
                        // A new worker is created on each large save, replacing the bgw field that
                        // OnFormClosing checks.
                        bgw.DoWork += this.BgwDoWork;
                        bgw.RunWorkerCompleted += this.BgwWorkerCompleted;

                        var args = new BgwArgument { FileName = file, Panels2Save = panels2Save };
                        bgw.RunWorkerAsync(args);
                    }
                    else
                    {
                        // Same section order as BgwDoWork: panels, states, commands, settings,
                        // each saving the whole document.
                        SavePanels(file, panels2Save);
                        SaveStates(file);
                        SaveCommands(file);
                        SaveSettings(file);

                        SetSaveStatus(file);
                    }

                    // Puts the selection back on the last edited panel and reloads it; AfterSelect
                    // tolerates a null node when no panel was ever selected.
                    panelsTreeView.SelectedNode = lastSelectedPanelNode;
                    OnPanelsTreeViewAfterSelect(this, new TreeViewEventArgs(lastSelectedPanelNode));
                }
                else
                {
                    // Reached when every panel was skipped; the file is left unwritten, including
                    // the other sections.
                    statusLabel.Text = string.Format(
                        Resources.SavingErrorString, 
                        Resources.NoPanels2Save);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the inline save or from starting the worker ends here;
                // exceptions raised later on the worker go to BgwWorkerCompleted instead.
                result = false;
                MessageBox.Show(ex.Message, Resources.MessageBoxErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                statusLabel.Text = string.Format(Resources.SavingErrorString, ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            return result;
        }

        /// <summary>
        /// Save commands to startparameters.xml file.
        /// </summary>
        /// <param name="file">
        /// Entire file path.
        /// </param>
        private void SaveCommands(string file)
        {
            // Falls back to the grid's list when commands were never loaded.
            var commandsXmlCreator = new CommandsXmlCreator();
            if (commands == null)
            {
                commands = commandsControl.Commands;
            }

            // The creator rewrites the commands section inside doc, and the whole document is then
            // written to the file.
            commandsXmlCreator.CreateCommandsXml(commands, doc);
            doc.Save(file);
        }

        /// <summary>
        /// The save data.
        /// </summary>
        /// <param name="saveAs">
        /// The save as.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool SaveData(bool saveAs)
        {
            // Cancelling the Save as dialog returns true even though nothing was written.
            var result = true;
            if (saveAs)
            {
                var saveFileDialog = new SaveFileDialog { FileName = fileName, Filter = Resources.FileDialogFilter };
                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    result = Save(saveFileDialog.FileName);
                }
            }
            else
            {
                // Plain save reuses the opened path with no dialog.
                result = Save(fileName);
            }

            return result;
        }

        /// <summary>
        /// The save panels.
        /// </summary>
        /// <param name="file">
        /// The file.
        /// </param>
        /// <param name="panels2Save">
        /// The panels 2 save.
        /// </param>
        private void SavePanels(string file, List<Panel> panels2Save)
        {
            // The creator receives the current tree-view setting along with the panels that passed
            // the folder check.
            var panelXmlCreator = new PanelXmlCreator(useTreeView);
            panelXmlCreator.CreatePanelsXml(panels2Save, doc);
            doc.Save(file);
            
            // Devices the creator could not handle are listed to the user and also written to the
            // problems file.
            if (panelXmlCreator.ProblemDevices.Count > 0)
            {
                // Reloads appSettings from disk so a path just changed through OnProblemsFileClick
                // is used instead of the cached one.
                ConfigurationManager.RefreshSection("appSettings");
                var problemsFile = ConfigurationManager.AppSettings["problemsfile"];

                var problems = new StringBuilder();
                foreach (var problem in panelXmlCreator.ProblemDevices)
                {
                    problems.AppendFormat("{0}{1}", problem, Environment.NewLine);
                }

                MessageBox.Show(string.Format("The following problems occured during creation of the panel xml file: {0}{1}The list of problem devices are saved to {2}", Environment.NewLine, problems, problemsFile));
                // The problems file's folder is created if needed; the file itself is overwritten
                // on each save that has problems.
                if (!Directory.Exists(Path.GetDirectoryName(problemsFile)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(problemsFile));
                }

                File.WriteAllText(problemsFile, problems.ToString());
            }

            // Rebuilds the tree from the written document, puts back the panels left out of the
            // save and reselects the shown panel. This may run on the worker thread, hence the
            // Invoke in FillPanels and RestorePanels.
            var skippedPanels = panels.Where(panel => !panels2Save.Contains(panel)).ToList();
            // Builds fresh Panel objects and tree nodes from the document just written, without
            // auto-selecting the first node; lastSelectedPanelNode still refers to the old node
            // until RestorePanels runs.
            FillPanels(false);
            RestorePanels(skippedPanels);
        }

        private void RestorePanels(List<Panel> skippedPanels)
        {
            // Like FillPanels, this may be reached from the background worker and must run on the
            // UI thread.
            if (panelsTreeView.InvokeRequired)
            {
                Invoke((MethodInvoker)delegate { RestorePanels(skippedPanels); });
                return;
            }

            // Skipped panels are appended after the rebuilt ones as childless nodes, so they stay
            // editable even though they were not written.
            foreach (var panel in skippedPanels)
            {
                panels.Add(panel);
                panelsTreeView.Nodes.Add(new TreeNode(panel.Name) { Tag = panel });
            }

            // The old node is gone after the rebuild, so the new one is found by its text; the
            // first node with the same name wins. Example: "Panel_2" was shown, so the rebuilt
            // "Panel_2" node is selected and its new Panel object is loaded into the editor.
            if (lastSelectedPanelNode != null)
            {
                var selectedText = lastSelectedPanelNode.Text;
                var node = panelsTreeView.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == selectedText);
                if (node != null)
                {
                    panelsTreeView.SelectedNode = node;
                    OnPanelsTreeViewAfterSelect(this, new TreeViewEventArgs(node));
                }
            }
        }

        /// <summary>
        /// Save settings to startparameters.xml file.
        /// </summary>
        /// <param name="file">
        /// Entire file path.
        /// </param>
        private void SaveSettings(string file)
        {
            // The creator writes the settings list into doc, and the whole document is saved
            // again.
            var settingsXmlCreator = new SettingsXmlCreator();
            settingsXmlCreator.CreateSettingsXml(settings, doc);
            doc.Save(file);
        }

        /// <summary>
        /// The save states.
        /// </summary>
        /// <param name="file">
        /// The file.
        /// </param>
        private void SaveStates(string file)
        {
            // Both state lists are written in one call, then the whole document is saved again.
            var statesXmlCreator = new StatesXmlCreator();
            statesXmlCreator.CreateStatesXml(states, ready2ArmStates, doc);
            doc.Save(file);
        }

        /// <summary>
        /// The set progress bar style.
        /// </summary>
        /// <param name="style">
        /// The style.
        /// </param>
        private void SetProgressBarStyle(ProgressBarStyle style)
        {
            // Invoked from the worker at the start of a large save; Marquee animates without
            // progress values, and disabling the form blocks edits until SetSaveStatus or
            // BgwWorkerCompleted enable it again.
            saveProgressBar.Style = style;
            Cursor = Cursors.WaitCursor;
            Enabled = false;
        }

        /// <summary>
        /// The set save status.
        /// </summary>
        /// <param name="file">
        /// The file.
        /// </param>
        private void SetSaveStatus(string file)
        {
            // Shared end of the inline and background saves: restores the form and progress bar
            // and clears the dirty flag.
            Enabled = true;
            saveProgressBar.Style = ProgressBarStyle.Blocks;
            statusLabel.Text = string.Format(Resources.StatusMessage, Path.GetFileName(file), "File successfully saved");

            dirty = false;
            // With dirty cleared, EnableControls disables Save until the next edit.
            EnableControls();
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// The set demo mode text.
        /// </summary>
        private void SetDemoModeText()
        {
            // Before the first open there is no document, so the label is left untouched.
            if (doc != null)
            {
                var licencenode = doc.SelectSingleNode("mapopc/license/key");
                // The key text is stored in licenseNumber and checked by SimpleLicenseKeyChecker;
                // a document without the key element makes this line throw.
                licenseNumber = licencenode.InnerText;
                if (
                    !new SimpleLicenseKeyChecker().CheckLicenseKey(licenseNumber))
                {
                    // A rejected key shows the demo-mode text in the bold red status label.
                    demoModeStatusLabel.Text = Resources.DemoModeText;
                    logger.Debug("Wrong or empty license key, DOMEMODE displayed.");
                }
                else
                {
                    demoModeStatusLabel.Text = "";
                }
            }
        }

        #endregion

        /// <summary>
        /// The on panels tree view after select.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OnPanelsTreeViewAfterSelect(object sender, TreeViewEventArgs e)
        {
            // The node can be null when Save passes lastSelectedPanelNode before any panel was
            // selected.
            if (e.Node != null)
            {
                // Area and device nodes carry other objects in Tag, so selecting them keeps the
                // current panel in the editor and leaves lastSelectedPanelNode unchanged.
                var panel = e.Node.Tag as Panel;
                if (panel != null)
                {
                    // Detached while the panel is loaded so that filling the editor does not count
                    // as an edit; detaching first also keeps a single subscription.
                    panelControl.DataChanged -= OnPanelControlDataChanged;
                    panelControl.CurrentPanel = panel;
                    lastSelectedPanelNode = e.Node;
                    panelControl.DataChanged += OnPanelControlDataChanged;
                }
            }
        }

        private void OnPanelsTreeViewKeyDown(object sender, KeyEventArgs e)
        {
            // The Delete key acts like the Delete panel menu item, including doing nothing on area
            // and device nodes.
            if (e.KeyCode == Keys.Delete)
            {
                DeletePanel(sender);
            }
        }

        private void panelsTreeView_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            // The tree is set to OwnerDrawText, and this handler lets the system draw every node
            // normally.
            e.DrawDefault = true;
        }
    }
}
