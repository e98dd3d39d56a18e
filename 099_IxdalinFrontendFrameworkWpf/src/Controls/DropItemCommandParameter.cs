/*
 * Argument for a drop command: the target object plus the dropped payload, flattened into a list.
 */
namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    using System.Collections.Generic;
    using System.Linq;

    public class DropItemCommandParameter
    {
        public DropItemCommandParameter(object target, object items)
        {
            this.Target = target;
            if (items != null)
            {
                var list = new List<object>();
                // Sequences of reference types, such as the list from GetDraggedData, are copied
                // item by item; a string is not an IEnumerable<object>, so it stays a single item.
                if (items is IEnumerable<object> itemsEnumerable)
                {
                    list.AddRange(itemsEnumerable);
                }
                else
                {
                    list.Add(items);
                }

                this.Items = list;
            }
        }

        public object Target { get; }

        /// <summary>
        /// Null when the list is empty or when no items were given.
        /// </summary>
        public object Item => this.Items?.FirstOrDefault();

        public IEnumerable<object> Items { get; }
    }
}
