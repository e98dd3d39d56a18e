/*
 * Builds and updates the ribbon held by ComponentManager. AddTab puts a tab on the live ribbon at
 * once, while AddPanelSource creates a detached source that shows only once AddPanel wraps it in a
 * panel on a tab and AddButton fills it. Later updates look up tabs, panels and items again by id
 * or automation name.
 */
using System;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Autodesk.Windows;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.CAD
{
    public class RibbonService : IRibbonService
    {
        public RibbonTab AddTab(string id, string label)
        {
            RibbonControl ribbon = ComponentManager.Ribbon;
            var tab = new RibbonTab { Id = id, Title = label };
            ribbon.Tabs.Add(tab);
            return tab;
        }

        public RibbonPanelSource AddPanelSource(string id, string label)
        {
            return new RibbonPanelSource { Id = id, Title = label };
        }

        public RibbonPanel AddPanel(string id, RibbonTab tab, RibbonPanelSource panelSource, ImageSource collapsePanelImage)
        {
            var panel = new RibbonPanel { Id = id, CollapsedPanelImage = collapsePanelImage, Source = panelSource };
            tab.Panels.Add(panel);
            return panel;
        }

        public void AddButton(RibbonButton button, RibbonPanelSource panelSoure)
        {
            panelSoure.Items.Add(button);
        }

        public void UpdateImageButton(string buttonName, string tabId, string sourceId, BitmapImage image) 
        {
            // Each Single throws InvalidOperationException when nothing matches or more than one
            // item matches, so the tab id, source id and button automation name must each be
            // unique.
            ComponentManager.Ribbon.Tabs.Single(c => c.Id == tabId).Panels.Single(c => c.Source.Id == sourceId)
                .Source.Items.Single(b => b.AutomationName == buttonName)
                .LargeImage = image;
        }

        public void ActivateTab(RibbonTab tab)
        {
            tab.IsActive = true;
        }

        public void ChangeToggleButtonState(string tabId, string itemId, bool enable)
        {
            // Unlike UpdateImageButton, this does nothing when the tab is missing or the found
            // item is not a toggle button.
            var tabToUpdate = ComponentManager.Ribbon.Tabs.FirstOrDefault(c => c.Id == tabId);
            if (tabToUpdate?.FindItem(itemId, true) is RibbonToggleButton itemToBeEnabled) 
            {
                itemToBeEnabled.CheckState = enable;
            }
        }
    }
}
