using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Ixdalin.MAP.OPC.Server.StartParametersEditor.Objects;

namespace Ixdalin.MAP.OPC.Server.StartParametersEditor.Controls
{
    /// <summary>
    ///     Grid of the commands (type, name, display name, description); the parameters of a command stay as read.
    /// </summary>
    public class CommandsControl : UserControl
    {
        private readonly DataGridView grid;

        private List<Command> commands;

        public CommandsControl()
        {
            grid = new DataGridView { Name = "commandsGrid", Dock = DockStyle.Fill, AutoGenerateColumns = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "CommandType", HeaderText = "Type" });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Name", HeaderText = "Name" });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "DisplayName", HeaderText = "Display name" });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Description", HeaderText = "Description" });
            grid.CellValueChanged += (sender, e) => OnDataChanged();
            grid.UserDeletedRow += (sender, e) => OnDataChanged();
            Controls.Add(grid);
        }

        /// <summary>
        ///     Raised with true when the user changed a command.
        /// </summary>
        public event Action<bool> DataChanged;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<Command> Commands
        {
            get { return commands; }
            set
            {
                commands = value;
                grid.DataSource = new BindingList<Command>(commands);
            }
        }

        private void OnDataChanged()
        {
            if (DataChanged != null)
            {
                DataChanged(true);
            }
        }
    }
}
