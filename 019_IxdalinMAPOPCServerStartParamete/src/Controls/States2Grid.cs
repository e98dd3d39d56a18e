using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Ixdalin.MAP.OPC.Server.StartParametersEditor.Objects;

namespace Ixdalin.MAP.OPC.Server.StartParametersEditor.Controls
{
    /// <summary>
    ///     Grid of states (name, number). Rows can be edited, added and deleted; the grid works on the list it is given.
    /// </summary>
    public class States2Grid : UserControl
    {
        private readonly DataGridView grid;

        private List<State> states;

        public States2Grid()
        {
            grid = new DataGridView { Name = "statesGrid", Dock = DockStyle.Fill, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            grid.CellValueChanged += (sender, e) => OnDataChanged();
            grid.UserDeletedRow += (sender, e) => OnDataChanged();
            grid.DataError += (sender, e) => e.Cancel = true;
            Controls.Add(grid);
        }

        /// <summary>
        ///     Raised with true when the user changed a state.
        /// </summary>
        public event Action<bool> DataChanged;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<State> States
        {
            get { return states; }
            set
            {
                states = value;
                grid.DataSource = new BindingList<State>(states);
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
