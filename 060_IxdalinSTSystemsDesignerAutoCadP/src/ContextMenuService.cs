using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.CAD
{
    /// <summary>
    /// helper for context menu
    /// </summary>
    /// <seealso cref="Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.Interface.IContextMenuService" />
    public class ContextMenuService : IContextMenuService, IService
    {
        /// <summary>Defines the _contextMenu.<br /></summary>
        private readonly ContextMenuExtension _contextMenu;

        /// <summary>Whether the extension is currently registered.<br /></summary>
        private bool _registered;

        /// <summary>
        /// Initializes a new instance of the <see cref="ContextMenuService" /> class.
        /// </summary>
        public ContextMenuService()
        {
            _contextMenu = new ContextMenuExtension();
        }

        /// <summary>The InitContextMenu.<br /></summary>
        /// <param name="OnPopupEventHandler">The OnPopupEventHandler<see cref="EventHandler" />.<br /></param>
        public void InitContextMenu(EventHandler OnPopupEventHandler)
        {
            // Handlers are added, not replaced, so calling this twice runs the handler twice on
            // each popup.
            _contextMenu.Popup += OnPopupEventHandler;
        }

        /// <summary>The SetMenuItemState.<br /></summary>
        /// <param name="name">The name<see cref="string" />.<br /></param>
        /// <param name="enabled">The enabled<see cref="bool" />.<br /></param>
        public void SetMenuItemState(string name, bool enabled)
        {
            // Items are matched by their title with case ignored; every item with that title is
            // changed, and an unknown name changes nothing.
            foreach (MenuItem menuItem in _contextMenu.MenuItems)
            {
                if (menuItem.Text.Equals(name, StringComparison.OrdinalIgnoreCase)) menuItem.Enabled = enabled;
            }
        }

        /// <summary>The AddMenuItem.<br /></summary>
        /// <param name="title">The title<see cref="string" />.<br /></param>
        /// <param name="OnClickEventHandler">The OnClickEventHandler<see cref="EventHandler" />.<br /></param>
        public void AddMenuItem(string title, EventHandler OnClickEventHandler)
        {
            var menuItem = new MenuItem(title);
            menuItem.Click += OnClickEventHandler;
            _contextMenu.MenuItems.Add(menuItem);

            // The extension is registered once, on the first added item, and attaches to every
            // entity type, so the menu shows for any selected entity.
            if (_registered) return;
            Application.AddObjectContextMenuExtension(RXClass.GetClass(typeof(Entity)), _contextMenu);
            _registered = true;
        }

        /// <summary>The RemoveContextMenu.<br /></summary>
        public void RemoveContextMenu()
        {
            // Removes the single shared extension with all its items; it must use the same RX
            // class as the registration.
            Application.RemoveObjectContextMenuExtension(RXClass.GetClass(typeof(Entity)), _contextMenu);
            _registered = false;
        }
    }
}
