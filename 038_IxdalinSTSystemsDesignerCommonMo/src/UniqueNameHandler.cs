/*
 * Names each node from its CTN property and a running counter. The name is created on first read
 * and stored in the node's internal storage, so later reads return it unchanged.
 */
using System.Threading;

using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    internal class UniqueNameHandler : IPropertyGetter
    {
        private const string UniqueName = "UniqueName";

        public object GetValue(Node node, PropertyDefinition propertyDefinition)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            if (!node.PropertyBag.InternalStorage.TryGetValue(UniqueName, out object value))
            {
                value = GiveName(node);
                node.PropertyBag.InternalStorage[UniqueName] = value;
            }

            return value;
        }

        private string GiveName(Node node)
        {
            string ctn = node.PropertyBag.GetProperty("CTN") as string;
            // The counter belongs to this handler instance and Interlocked increments it
            // atomically. Example: CTN "X" on the first call gives "X 1".
            int count = Interlocked.Increment(ref _counter);
            return $"{ctn} {count}";
        }

        private int _counter;
    }
}
