/*
 * Declares a context menu set up with a popup handler, filled with items that have click handlers,
 * toggled by name, then removed.
 */
using System;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.CAD
{
    public interface IContextMenuService : IService
    {
        void InitContextMenu(EventHandler OnPopupEventHandler);
        void SetMenuItemState(string name, bool enabled);
        void AddMenuItem(string optionText, EventHandler onclick);
        void RemoveContextMenu();
    }
}
