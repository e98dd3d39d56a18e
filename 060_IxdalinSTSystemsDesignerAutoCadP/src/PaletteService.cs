/*
 * Wraps a single AutoCAD palette set that holds one WPF control, and remembers whether it should
 * be visible so it can be hidden for a while and restored later. LoadPalette must run first,
 * because every other member reads the palette set it creates. Toggling and closing record the new
 * visibility. HidePalette raises a flag that mutes state-change handling until SetPreviousStatus
 * clears it and reapplies the remembered visibility. Outside that window, each state change is
 * forwarded as VisibilityChanged and may clear the remembered state.
 */
using System;

using Autodesk.AutoCAD.Windows;

using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;

using PaletteSet = Autodesk.AutoCAD.Windows.PaletteSet;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.CAD
{
    public class PaletteService : IPaletteService
    {
        private PaletteSet _paletteSet;
        private bool _previousStateIsVisible;
        /// <summary>
        /// True between HidePalette and SetPreviousStatus; while it is set, HandleStateChanged
        /// ignores events, so a temporary hide neither notifies listeners nor alters the remembered
        /// state.
        /// </summary>
        private bool _isHideAction;
        public event EventHandler<PaletteEventArgs> VisibilityChanged;

        void IPaletteService.LoadPalette(Guid id, object control, string name, System.Drawing.Icon icon)
            => LoadPalette(id, (System.Windows.Controls.UserControl)control, name, icon);

        public void LoadPalette(Guid id, System.Windows.Controls.UserControl control, string name, System.Drawing.Icon icon)
        {
            // Only the first call builds the set; later calls are ignored, even when they pass a
            // different id, control or icon.
            if (_paletteSet == null)
            {
                _paletteSet = new PaletteSet(name, id) { Visible = false, Size = new System.Drawing.Size(200, 400), MinimumSize = new System.Drawing.Size(50, 400), Icon = icon };
                _paletteSet.AddVisual(name, control);
                _paletteSet.StateChanged += HandleStateChanged;
            }
        }

        public void TogglePalette()
        {
            _paletteSet.Visible = !_paletteSet.Visible;
            _previousStateIsVisible = _paletteSet.Visible;
        }

        public void ClosePalette()
        {
            _paletteSet.Visible = false;
            _previousStateIsVisible = _paletteSet.Visible;
        }

        public void HidePalette()
        {
            _isHideAction = true;
            _paletteSet.Visible = false;
        }

        public void SetPreviousStatus()
        {
            // The flag is cleared before the visibility is restored, so the state change that
            // restoring causes is reported to listeners.
            _isHideAction = false;
            _paletteSet.Visible = _previousStateIsVisible;
        }

        public bool IsVisible => _paletteSet.Visible;

        private void HandleStateChanged(object sender, PaletteSetStateEventArgs e)
        {
            if (_isHideAction)
            {
                return;
            }
            VisibilityChanged?.Invoke(this, new PaletteEventArgs { Visible = e.NewState == StateEventIndex.Show });
            UpdatePreviousStateWhenClosePalette(e.NewState);
        }

        private void UpdatePreviousStateWhenClosePalette(StateEventIndex state) 
        {
            // A Hide that arrives while the set still reports visible and the remembered state is
            // visible is taken as a close made outside ClosePalette, so the remembered state is
            // cleared and SetPreviousStatus will not reopen the palette.
            if (state == StateEventIndex.Hide && IsVisible && _previousStateIsVisible) 
            {
                _previousStateIsVisible = false;
            }
        }
    }
}
