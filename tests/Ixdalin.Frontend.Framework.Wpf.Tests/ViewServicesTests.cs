using System.Collections.Generic;
using System.ComponentModel;
using Ixdalin.Frontend.Framework.Wpf.ViewServices;
using Xunit;

namespace Ixdalin.Frontend.Framework.Wpf.Tests
{
    /// <summary>
    /// The parts of the view services that load without WPF: the area that ViewAreaBehavior installs and the ids
    /// by which sessions find it. ViewService, the sessions and ShowViewParameters hold WPF types and are followed
    /// through the code.
    /// </summary>
    public class ViewServicesTests
    {
        [Fact]
        public void ViewAreaShowsLastChildAndFallsBackWhenItCloses()
        {
            var area = new ViewArea(new AreaId("Main"));
            var changed = new List<string>();
            area.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            var first = new object();
            var second = new object();

            area.Children.Add(first);
            area.Children.Add(second);
            Assert.Same(second, area.CurrentChild);

            area.Children.Remove(second);
            Assert.Same(first, area.CurrentChild);
            Assert.Equal(3, changed.FindAll(n => n == nameof(IViewArea.CurrentChild)).Count);
        }

        [Fact]
        public void AreaIdWrittenInXamlMatchesTheAreaOfThatName()
        {
            var converter = TypeDescriptor.GetConverter(typeof(AreaId));

            var fromXaml = (AreaId)converter.ConvertFrom("Main");

            Assert.True(fromXaml == new AreaId("Main"));
            Assert.True(fromXaml != AreaId.NewWindow);
            Assert.False(AreaId.NewDialog == null);
        }
    }
}
