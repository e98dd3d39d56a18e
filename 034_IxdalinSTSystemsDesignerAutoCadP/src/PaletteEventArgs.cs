/*
 * Event data carrying one flag: whether a palette is visible.
 */
using System;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain
{
    public class PaletteEventArgs : EventArgs
    {
        public bool Visible { set; get; }
    }
}
