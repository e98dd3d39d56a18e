using System;
using System.Collections.Generic;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services
{
    public interface IPaletteService
    {
        event EventHandler<PaletteEventArgs> VisibilityChanged;
        bool IsVisible { get; }
        void LoadPalette(Guid id, System.Windows.Controls.UserControl control, string name, System.Drawing.Icon icon);
        void TogglePalette();
        void ClosePalette();
        void HidePalette();
        void SetPreviousStatus();
    }
}
