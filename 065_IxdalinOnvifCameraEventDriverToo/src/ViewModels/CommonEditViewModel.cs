/*
 * Backs an edit dialog for a list of ONVIF items. The list constructor copies the caller's items
 * into DataCollection as clones, the user adds, deletes and edits rows, and OK writes the edited
 * rows back into the caller's collection. Each row added to DataCollection gets a PropertyChanged
 * handler, so any edit re-checks whether OK is enabled. OK stays disabled while any row has
 * errors. All rows share one match condition: toggling MatchConditionAny rewrites every row, and
 * new rows take it on. Subclasses supply the title and set up each new row.
 */
using Ixdalin.Frontend.Framework.Wpf;
using Ixdalin.OnvifCameraEventDriverTool.Common;
using Ixdalin.OnvifCameraEventDriverTool.Models;
using Ixdalin.RcpProxy.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Ixdalin.OnvifCameraEventDriverTool.ViewModels
{
    public abstract class CommonEditViewModel : BindableBase, IDisposable
    {
        protected ObservableCollection<SimpleOnvifItem> originalCollection;
        /// <summary>
        /// Defaults to All. The list constructor replaces it with the first row's condition, so an
        /// empty list keeps All.
        /// </summary>
        private RcpProxy.Events.EventMatch matchCondition = RcpProxy.Events.EventMatch.All;
        private SimpleOnvifItem selectedItem;
        private LanlezoEventId lanlezoEventId;

        private bool isDisposed;

        public CommonEditViewModel()
        {
            OnvifDataTypes = new List<OnvifDataType>(HelperMethods.GetOnvifDataTypes());
            DataCollection = new ObservableCollection<SimpleOnvifItem>();
            // The handler is attached before the list constructor adds its clones, so every cloned
            // row is also hooked for property changes.
            DataCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(OnCollectionChanged);
            OkCommand = new DelegateCommand<ICloseable>(OnOk, CanOk);
            CancelCommand = new DelegateCommand<ICloseable>(OnCancel);
            DeleteCommand = new DelegateCommand(OnDelete, () => { return SelectedItem != null; });
            AddRowCommand = new DelegateCommand(AddNewRow);
        }

        public CommonEditViewModel(ObservableCollection<SimpleOnvifItem> simpleItems)
            : this()
        {
            originalCollection = simpleItems;
            foreach (var item in simpleItems)
            {
                // Rows are edited as clones, so Cancel leaves the caller's items untouched.
                DataCollection.Add(item.Clone());
            }
            SelectedItem = DataCollection.FirstOrDefault();
            if (SelectedItem != null) matchCondition = SelectedItem.MatchCondition;
        }

        public abstract string Title { get; }

        public DelegateCommand<ICloseable> OkCommand { get; internal set; }

        public DelegateCommand<ICloseable> CancelCommand { get; }

        public DelegateCommand DeleteCommand { get; }

        public DelegateCommand AddRowCommand { get; }

        public ObservableCollection<SimpleOnvifItem> DataCollection { get; set; }

        

        public LanlezoEventId LanlezoEventId
        {
            get { return lanlezoEventId; }
            set
            {
                SetProperty(ref lanlezoEventId, value);
            }
        }

        public SimpleOnvifItem SelectedItem {
            get { return selectedItem; }
            // This setter raises no PropertyChanged. It only refreshes whether Delete can run.
            set { selectedItem = value; DeleteCommand.RaiseCanExecuteChanged(); }
        }
        public List<OnvifDataType> OnvifDataTypes { get; private set; }

        public bool MatchConditionAny
        {
            get { return matchCondition == RcpProxy.Events.EventMatch.Any; }
            set
            {
                // True maps to Any and false to All. The loop below then pushes the new value into
                // every existing row.
                matchCondition = value ? RcpProxy.Events.EventMatch.Any : RcpProxy.Events.EventMatch.All;
                RaisePropertyChanged("MatchConditionAny");
                foreach(var item in DataCollection)
                {
                    item.MatchCondition = matchCondition;
                }
            }
        }

        #region PRIVATE
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    ((SimpleOnvifItem)e.NewItems[0]).PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    ((SimpleOnvifItem)e.OldItems[0]).PropertyChanged -= new PropertyChangedEventHandler(OnPropertyChanged);
                    break;
                default:
                    break;
            }

            OkCommand.RaiseCanExecuteChanged();
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OkCommand.RaiseCanExecuteChanged();
        }

        private void AddNewRow()
        {          
            DataCollection.Add(new SimpleOnvifItem() { MatchCondition = this.matchCondition });
            // Runs after the Add, so the new row is already the last item of DataCollection when
            // the subclass sets it up.
            OnInitializeNewItem();
        }

        public abstract void OnInitializeNewItem();
        
        private bool CanOk(ICloseable arg)
        {
            // OK is allowed only when no row reports errors. An empty list counts as valid.
            return (DataCollection.Any(x => x.HasErrors) != true);
        }

        private void OnOk(ICloseable window)
        {
            // The caller's collection is cleared and refilled rather than replaced, so anyone
            // holding that same collection sees the edited clones.
            originalCollection.Clear();
            foreach (var item in DataCollection)
            {
                originalCollection.Add(item);
            }
            window.Close();
        }
        private void OnCancel(ICloseable window)
        {
            window.Close();
        }

        private void OnDelete()
        {
            if (DataCollection.Count > 0)
            {
                // Delete can run only with a selection. Remove does nothing if the item is no
                // longer in the list.
                DataCollection.Remove(SelectedItem);
            }
        }
        #endregion

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            // Detaches the collection handler once; later calls find isDisposed set and do
            // nothing.
            if (disposing && !isDisposed)
            {
                DataCollection.CollectionChanged -= new NotifyCollectionChangedEventHandler(OnCollectionChanged);
                isDisposed = true;
            }
        }
    }
}
