/*
 * Turns the node child collection named by the converter parameter into a live list of (first
 * node, count) pairs, one pair per distinct ProductInfo. The list is rebuilt each time the child
 * collection raises CollectionChanged.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Model
{
    public class GroupedElementsConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var node = value as Node;
            var elementName = parameter as string;
            // A value that is null or not a Node yields an empty collection rather than null.
            if (node == null)
            {
                return new ObservableCollection<Tuple<Node, int>>();
            }

            var children = node[elementName];
            // The grouping key is ProductInfo. Three children that share one ProductInfo become a
            // single tuple holding the first of them and the count 3.
            var res = children.GroupBy(c => c.ProductInfo)
                                            .Select(g => new Tuple<Node, int>(g.FirstOrDefault(), g.Count()));

            var result = new ObservableCollection<Tuple<Node, int>>(res);
            // On any change the grouped list is cleared and recomputed in place, so the collection
            // instance handed back to the binding stays the same.
            children.CollectionChanged += (s, a) =>
            {
                result.Clear();
                children.GroupBy(c => c.ProductInfo)
                       .Select(g => new Tuple<Node, int>(g.FirstOrDefault(), g.Count()))
                       .ForEach(r => result.Add(r));
            };
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
