/*
 * Declares the ribbon operations for building and updating tabs, panels and buttons. AddPanel
 * takes a tab and a panel source, so both are created first, and buttons are then added into the
 * source. Later updates address tabs, sources and items by their ids or button name.
 */
using System.Windows.Media;

using Autodesk.Windows;

using RibbonTab = Autodesk.Windows.RibbonTab;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.CAD
{
    public interface IRibbonService : IService
    {
        void UpdateImageButton(string buttonName, string tabId, string sourceId, System.Windows.Media.Imaging.BitmapImage image);
        void AddButton(RibbonButton button, RibbonPanelSource panelSoure);
        RibbonPanel AddPanel(string id, RibbonTab tab, RibbonPanelSource panelSource, ImageSource collapsePanelImage);
        RibbonPanelSource AddPanelSource(string id, string label);
        RibbonTab AddTab(string id, string label);
        void ActivateTab(RibbonTab tab);
        void ChangeToggleButtonState(string tabId, string itemId, bool enable);
    }
}
