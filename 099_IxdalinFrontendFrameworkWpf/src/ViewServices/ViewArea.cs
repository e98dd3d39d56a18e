using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace Ixdalin.Frontend.Framework.Wpf.ViewServices
{
    /// <summary>
    /// A view area: its children in the order they were shown, the last one being the current
    /// child; removing it shows the one before.
    /// </summary>
    public class ViewArea : BindableBase, IViewArea
    {
        private object viewEffect;

        public ViewArea(AreaId areaId)
        {
            AreaId = areaId;
            Children.CollectionChanged += OnChildrenChanged;
        }

        public AreaId AreaId { get; }

        public object CurrentChild => Children.LastOrDefault();

        public ObservableCollection<object> Children { get; } = new ObservableCollection<object>();

        public object ViewEffect
        {
            get => viewEffect;
            set => SetProperty(ref viewEffect, value);
        }

        private void OnChildrenChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged(nameof(CurrentChild));
        }
    }
}
