using System;
using System.Linq;
using Xunit;
using Core = Autodesk.AutoCAD.ApplicationServices.Core;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.CAD.Tests
{
    [Collection("CAD host")]
    public class HostServicesTests
    {
        [Fact]
        public void Context_menu_items_are_registered_with_the_host_and_enabled_by_their_text()
        {
            var service = new ContextMenuService();
            var clicks = 0;
            var popups = 0;
            service.InitContextMenu((s, e) => popups++);
            service.AddMenuItem("Assign", (s, e) => clicks++);
            var extension = Core.Application.ContextMenuExtensions.Last().Value;

            service.SetMenuItemState("ASSIGN", false);
            extension.OnPopup();
            extension.MenuItems.Single().PerformClick();

            Assert.False(extension.MenuItems.Single().Enabled);
            Assert.Equal(1, popups);
            Assert.Equal(1, clicks);
            service.RemoveContextMenu();
            Assert.DoesNotContain(Core.Application.ContextMenuExtensions, e => e.Value == extension);
        }

        [Fact]
        public void A_colour_theme_change_reports_whether_the_host_is_dark()
        {
            var service = new ThemeService();
            bool? dark = null;
            service.ThemeChanged += (s, isDark) => dark = isDark;

            Core.Application.SetSystemVariable("COLORTHEME", (short)1);
            Assert.False(dark);
            Core.Application.SetSystemVariable("COLORTHEME", (short)0);
            Assert.True(dark);
        }
    }
}
