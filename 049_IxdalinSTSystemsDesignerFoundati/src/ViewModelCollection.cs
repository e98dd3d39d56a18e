using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Mirrors a model collection as a collection of view models. Each model item is turned into a
    /// view model by the factory given to SetFactory, and every later change of the model
    /// collection (add, remove, replace, move, reset) is repeated on the view models in the same
    /// positions.
    /// </summary>
    /// <typeparam name="TSource">Type of the model items</typeparam>
    /// <typeparam name="TViewModel">Type of the view models</typeparam>
    public class ViewModelCollection<TSource, TViewModel> : ObservableCollection<TViewModel>
    {
        private readonly IModelCollection<TSource> _source;
        private Func<TSource, TViewModel> _factory;

        public ViewModelCollection(IModelCollection<TSource> source)
        {
            ArgumentChecker.ThrowIfNullFast(source);
            _source = source;
            if (source is INotifyCollectionChanged observable)
            {
                observable.CollectionChanged += (s, e) => Dispatch(() => OnSourceChanged(e));
            }
        }

        /// <summary>
        /// Sets the factory that creates a view model for a model item and rebuilds the whole
        /// collection with it. Until it is set, the collection stays empty.
        /// </summary>
        public void SetFactory(Func<TSource, TViewModel> factory)
        {
            ArgumentChecker.ThrowIfNullFast(factory);
            Dispatch(() =>
            {
                _factory = factory;
                Rebuild();
            });
        }

        /// <summary>
        /// Runs a change of this collection; the dispatched variant runs it on the UI thread.
        /// </summary>
        protected virtual void Dispatch(Action action)
        {
            action();
        }

        private void OnSourceChanged(NotifyCollectionChangedEventArgs e)
        {
            if (_factory == null)
            {
                return;
            }

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    for (int i = 0; i < e.NewItems.Count; i++)
                    {
                        Insert(e.NewStartingIndex + i, _factory((TSource)e.NewItems[i]));
                    }

                    break;
                case NotifyCollectionChangedAction.Remove:
                    for (int i = 0; i < e.OldItems.Count; i++)
                    {
                        RemoveAt(e.OldStartingIndex);
                    }

                    break;
                case NotifyCollectionChangedAction.Replace:
                    for (int i = 0; i < e.NewItems.Count; i++)
                    {
                        this[e.NewStartingIndex + i] = _factory((TSource)e.NewItems[i]);
                    }

                    break;
                case NotifyCollectionChangedAction.Move:
                    Move(e.OldStartingIndex, e.NewStartingIndex);
                    break;
                default:
                    Rebuild();
                    break;
            }
        }

        private void Rebuild()
        {
            Items.Clear();
            foreach (var item in _source.ToList())
            {
                Items.Add(_factory(item));
            }

            OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }

    /// <summary>
    /// A view model collection whose changes always happen on the UI thread, whichever thread
    /// changes the model collection.
    /// </summary>
    public class ViewModelDispatchedCollection<TSource, TViewModel> : ViewModelCollection<TSource, TViewModel>
    {
        private readonly IDispatcherWrapper _dispatcher;

        public ViewModelDispatchedCollection(IModelCollection<TSource> source, IDispatcherWrapper dispatcher)
            : base(source)
        {
            _dispatcher = dispatcher;
        }

        protected override void Dispatch(Action action)
        {
            _dispatcher.InvokeInUIContext(action);
        }
    }

    /// <summary>
    /// Creates view model collections over the named model collections.
    /// </summary>
    public class ViewModelCollectionFactory<TSource, TViewModel>
    {
        private readonly IModelCollectionFactory<TSource> _collections;

        public ViewModelCollectionFactory(IModelCollectionFactory<TSource> collections)
        {
            _collections = collections;
        }

        /// <summary>
        /// Returns a new view model collection over the model collection registered under name.
        /// </summary>
        public ViewModelCollection<TSource, TViewModel> GetCollection(string name)
        {
            return new ViewModelCollection<TSource, TViewModel>(_collections.GetCollection(name));
        }
    }
}
