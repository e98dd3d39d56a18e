// Stand-in for the CAD host's windows: main window, palette sets, context menus, block previews and
// the ribbon (the CAD program cannot run here). Nothing is drawn; state and events are kept in
// memory so that the plug-in's code runs, written from the plug-in's calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;

namespace Autodesk.AutoCAD.Windows
{
    public class Window
    {
        public IntPtr Handle => IntPtr.Zero;
    }

    public enum StateEventIndex { Hide, Show }

    public class PaletteSetStateEventArgs : EventArgs
    {
        public PaletteSetStateEventArgs(StateEventIndex newState) => NewState = newState;
        public StateEventIndex NewState { get; }
    }

    public delegate void PaletteSetStateEventHandler(object sender, PaletteSetStateEventArgs e);

    public class PaletteSet
    {
        bool _visible;

        public PaletteSet(string name, Guid toolId)
        {
            Name = name;
            Id = toolId;
        }

        public string Name { get; }
        public Guid Id { get; }
        public System.Drawing.Size Size { get; set; }
        public System.Drawing.Size MinimumSize { get; set; }
        public System.Drawing.Icon Icon { get; set; }
        public Dictionary<string, object> Visuals { get; } = new Dictionary<string, object>();

        public event PaletteSetStateEventHandler StateChanged;

        public bool Visible
        {
            get => _visible;
            set
            {
                if (_visible != value)
                {
                    _visible = value;
                    StateChanged?.Invoke(this, new PaletteSetStateEventArgs(value ? StateEventIndex.Show : StateEventIndex.Hide));
                }
            }
        }

        public void AddVisual(string name, object control) => Visuals[name] = control;
    }

    public class MenuItem
    {
        public MenuItem(string text) => Text = text;
        public string Text { get; set; }
        public bool Enabled { get; set; } = true;
        public event EventHandler Click;

        /// <summary>What the host does when the user clicks the item.</summary>
        public void PerformClick() => Click?.Invoke(this, EventArgs.Empty);
    }

    public class ContextMenuExtension
    {
        public List<MenuItem> MenuItems { get; } = new List<MenuItem>();
        public event EventHandler Popup;

        /// <summary>What the host does when the user opens the menu on a selection.</summary>
        public void OnPopup() => Popup?.Invoke(this, EventArgs.Empty);
    }
}

namespace Autodesk.AutoCAD.Windows.Data
{
    public static class CMLContentSearchPreviews
    {
        /// <summary>No renderer here: a blank 32×32 preview.</summary>
        public static object GetBlockTRThumbnail(DatabaseServices.BlockTableRecord blockTableRecord)
            => System.Windows.Media.Imaging.BitmapSource.Create(32, 32, 96, 96, PixelFormats.Gray8, null, new byte[32 * 32], 32);
    }
}

namespace Autodesk.Windows
{
    public enum RibbonItemSize { Standard, Large }

    public class RibbonItem
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public bool ShowText { get; set; }
        public bool ShowImage { get; set; }
        public ImageSource LargeImage { get; set; }
        public RibbonItemSize Size { get; set; }
        public string AutomationName => Text;
    }

    public class RibbonButton : RibbonItem
    {
        public System.Windows.Controls.Orientation Orientation { get; set; }
        public ICommand CommandHandler { get; set; }
    }

    public class RibbonToggleButton : RibbonButton
    {
        public bool CheckState { get; set; }
    }

    public class RibbonPanelSource
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public Collection<RibbonItem> Items { get; } = new Collection<RibbonItem>();
    }

    public class RibbonPanel
    {
        public string Id { get; set; }
        public RibbonPanelSource Source { get; set; }
        public ImageSource CollapsedPanelImage { get; set; }
    }

    public class RibbonTab
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public bool IsActive { get; set; }
        public Collection<RibbonPanel> Panels { get; } = new Collection<RibbonPanel>();

        public RibbonItem FindItem(string id, bool searchInSubItems)
            => Panels.SelectMany(p => p.Source?.Items ?? new Collection<RibbonItem>()).FirstOrDefault(i => i.Id == id);
    }

    public class RibbonControl
    {
        public Collection<RibbonTab> Tabs { get; } = new Collection<RibbonTab>();
    }

    public static class ComponentManager
    {
        public static RibbonControl Ribbon { get; } = new RibbonControl();
    }
}
