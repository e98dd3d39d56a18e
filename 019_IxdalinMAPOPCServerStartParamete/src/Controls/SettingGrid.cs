using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Ixdalin.MAP.OPC.Server.StartParametersEditor.Objects;

namespace Ixdalin.MAP.OPC.Server.StartParametersEditor.Controls
{
    /// <summary>
    ///     Grid of the settings (name, value); the grid works on the list it is given.
    /// </summary>
    public class SettingGrid : UserControl
    {
        private readonly DataGridView grid;

        private List<Setting> settings;

        public SettingGrid()
        {
            grid = new DataGridView { Name = "settingsGrid", Dock = DockStyle.Fill, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            grid.CellValueChanged += OnCellValueChanged;
            grid.UserDeletedRow += (sender, e) => OnDataChanged(null);
            Controls.Add(grid);
        }

        /// <summary>
        ///     Raised with true and the setting when the user changed a setting.
        /// </summary>
        public event Action<bool, Setting> DataChanged;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<Setting> Setting
        {
            get { return settings; }
            set
            {
                settings = value;
                grid.DataSource = new BindingList<Setting>(settings);
            }
        }

        private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                OnDataChanged(grid.Rows[e.RowIndex].DataBoundItem as Setting);
            }
        }

        private void OnDataChanged(Setting setting)
        {
            if (DataChanged != null)
            {
                DataChanged(true, setting ?? new Setting { Name = string.Empty });
            }
        }
    }
}
