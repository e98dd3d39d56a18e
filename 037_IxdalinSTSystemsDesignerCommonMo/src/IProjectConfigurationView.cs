/*
 * Declares a switchable view that raises property-change notifications. It exposes its names, main
 * and side content, a service object, a separator flag, an active state that can be set as a
 * property or through SetActive, and a CanSwitch check.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.ComponentModel;

    public interface IProjectConfigurationView : INotifyPropertyChanged
    {
        string Name { get; }

        string DisplayName { get; }

        bool Active { get; set; }

        object MainContent { get; }

        object SideContent { get; }

        object Service { get; }

        bool HasSeparator { get; }

        void SetActive(bool active);

        bool CanSwitch();
    }
}
