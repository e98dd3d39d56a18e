/*
 * Bundles a sequence of items, a sequence of GroupedOutputData subgroups and the handler that
 * reads item properties; all three are fixed at construction.
 */
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Output
{
    public class OutputData<T>
    {
        /// <summary>
        /// No argument is checked, so a null sequence or handler is stored as null.
        /// </summary>
        public OutputData(IEnumerable<T> items, IEnumerable<GroupedOutputData<T>> groups,
            ItemPropertiesHandler<T> itemPropertyHandler)
        {
            Items = items;
            Groups = groups;
            ItemPropertiesHandler = itemPropertyHandler;
        }

        public IEnumerable<T> Items { get; }

        public IEnumerable<GroupedOutputData<T>> Groups { get; }

        public ItemPropertiesHandler<T> ItemPropertiesHandler { get; }
    }
}
