using System;
using System.Collections.Generic;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services
{
    public interface IPaletteService
    {
        event EventHandler<PaletteEventArgs> VisibilityChanged;
        bool IsVisible { get; }
        /// <summary>
        /// Creates the palette holding <paramref name="control"/> (a WPF UserControl). Typed object so that
        /// the interface and its implementations load where WPF is missing (tests under Mono).
        /// </summary>
        void LoadPalette(Guid id, object control, string name, System.Drawing.Icon icon);
        void TogglePalette();
        void ClosePalette();
        void HidePalette();
        void SetPreviousStatus();
    }
}
