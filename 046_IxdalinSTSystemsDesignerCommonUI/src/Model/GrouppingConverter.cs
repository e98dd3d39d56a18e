/*
 * Filters a node's child collection down to the children whose ProductGroup attribute equals a
 * given group id, and keeps that filtered ObservableCollection in step with adds, removes,
 * replaces and resets of the source. Convert takes the node, member name and group id from a
 * multi-binding, gets the children through an IndexerConverter, and subscribes to their
 * CollectionChanged event. Each change goes through HandleChange, which ignores nodes of other
 * groups, and new nodes are positioned by TranslateIndex. The ProductGroup attribute id is
 * resolved once and cached in a field.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows.Data;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Model
{
    class GrouppingConverter : IMultiValueConverter
    {
        /// <summary>
        /// A value of -1 means the attribute id has not been resolved yet; GetProductGroup fills it
        /// in on first use.
        /// </summary>
        int _productGroupAttributeId = -1;
        readonly IndexerConverter _innerConverter = new IndexerConverter();

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // All three values must be present with these exact types. Otherwise, or when the
            // indexer does not return an ObservableCollection of nodes, the result is null.
            if (values != null && values.Length == 3 && values[0] is Node node && values[1] is string memberName &&
                values[2] is int groupId)
            {
                var children = _innerConverter.Convert(node, targetType, memberName, culture) as ObservableCollection<Node>;
                if (children != null)
                {
                    var grouppedCollection = new ObservableCollection<Node>(children.Where(n => GetProductGroup(n) == groupId));
                    // The handler captures the group id, so each returned collection keeps
                    // filtering by the group it was created for.
                    children.CollectionChanged += (s, e) => CollectionChanged(s, e, grouppedCollection, groupId);
                    return grouppedCollection;
                }
            }
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }

        private void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e, ObservableCollection<Node> grouppedCollection, int groupId)
        {
            var collection = sender as ObservableCollection<Node>;
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    HandleChange(grouppedCollection, e.NewItems, groupId, true, TranslateIndex(collection, grouppedCollection, groupId, e.NewStartingIndex));
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // Removal goes by node value, so no index translation is needed.
                    HandleChange(grouppedCollection, e.OldItems, groupId, false);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    HandleChange(grouppedCollection, e.OldItems, groupId, false);
                    HandleChange(grouppedCollection, e.NewItems, groupId, true, TranslateIndex(collection, grouppedCollection, groupId, e.NewStartingIndex));
                    break;
                case NotifyCollectionChangedAction.Reset:
                    grouppedCollection.Clear();
                    HandleChange(grouppedCollection, e.NewItems, groupId, true, TranslateIndex(collection, grouppedCollection, groupId, e.NewStartingIndex));
                    break;
                    // Moves are ignored, so the filtered list keeps its current order when source
                    // items move.
                    case NotifyCollectionChangedAction.Move:
                    break;
            }
        }

        private int TranslateIndex(ObservableCollection<Node> collection, ObservableCollection<Node> groupped, int groupId, int index)
        {
            // Finds the next same-group node after the changed position and returns its position
            // in the filtered list. Example: source [A(g1), X(g2), C(g1)] gives filtered [A, C].
            // If N(g1) is inserted at index 1, Skip(2) reaches X and then C, C is at filtered
            // index 1, and N is inserted there, giving [A, N, C].
            var spareElement = collection.Skip(index + 1).FirstOrDefault(n => GetProductGroup(n) == groupId);
            if (spareElement == null)
            {
                return -1;
            }

            return groupped.IndexOf(spareElement);
        }

        private void HandleChange(ObservableCollection<Node> grouppedCollection, System.Collections.IList items, int groupId, bool isAdding, int index = -1)
        {
            if (items == null)
            {
                return;
            }

            foreach (var item in items)
            {
                if (item is Node node && this.GetProductGroup(node) == groupId)
                {
                    if (isAdding)
                    {
                        // A value of -1 means no later same-group node exists, so the node is
                        // appended at the end.
                        if (index == -1)
                        {
                            grouppedCollection.Add(node);
                        }
                        else
                        {
                            grouppedCollection.Insert(index, node);
                        }
                    }
                    else
                    {
                        grouppedCollection.Remove(node);
                    }
                }
            }
        }

        private int? GetProductGroup(Node node)
        {
            // The attribute id is looked up through the first checked node's runtime context and
            // reused for every later node.
            if (this._productGroupAttributeId == -1) { this._productGroupAttributeId = node.RuntimeContext.Helper.GetAttributeId("ProductGroup"); }
            int productGroup;
            // Nodes without the attribute return null, which never equals an int group id, so they
            // are left out of every group.
            if (!node.ProductInfo.Attributes.TryGet(this._productGroupAttributeId, out productGroup))
            {
                return null;
            }
            return productGroup;
        }
    }
}
