/*
 * Reads and writes a node's Count. For scoped nodes, a requested count is clamped to a range
 * derived from the product and from the parent's tree interface. A real change then runs in one
 * transaction, which rescales the in-scope children's value of the same property, stores the new
 * count and reports the change to the change controller. Undo writes the recorded value straight
 * back, with no clamping and no rescaling.
 */
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    /// <summary>
    /// CountHandler
    /// </summary>
    public class CountHandler : IPropertyGetter, IPropertySetter
    {
        /// <summary>
        /// Upper bound used when the parent's matching tree interface is not found or has a
        /// negative multiplicity.
        /// </summary>
        private const int MaxCount = 254;

        IModelHelper _helper;
        IRuntimeChangeController _changeController;
        
        public CountHandler(IModelHelper helper, IRuntimeChangeController changeController)
        {
            _helper = helper;
            _changeController = changeController;
        }

        public object GetValue(Node node, PropertyDefinition propertyDefinition)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            return node.Count;
        }

        public bool SetValue(Node node, PropertyDefinition propertyDefinition, object newValue)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            bool result = false;

            var oldCount = node.Count;
            var newCount = (int)newValue; 

            // Only scoped nodes are clamped; other nodes accept any integer. The maximum is
            // applied before the minimum, so a maximum of 0 still ends at 1.
            if (_helper.IsScoped(node))
            {
                var maxCount = AllowedMaxCountOfProduct(node);
                
                if (newCount > maxCount)
                {
                    newCount = maxCount;
                }

                if (newCount < 1)
                {
                    newCount = 1;
                }
            }

            // Writing the current count is a no-op that returns false, so no transaction or change
            // event is produced.
            if (newCount != oldCount)
            {
                // Rescaling, the new count and the change record share one transaction, and result
                // is set to true only inside the callback.
                node.RuntimeContext.Runtime.DoTransactionInCurrent(c =>
                {
                    PropagateCount(node, oldCount, newCount, propertyDefinition);
                    node.Count = newCount;
                    _changeController.PropertyChanged(new RuntimeChangeProperty(node, propertyDefinition.PropertyId, oldCount, newCount, false), c);
                    result = true;
                }, "ImmediateSavingTransactionName");
            }

            return result;
        }

        public void Undo(RuntimeChangeProperty change, object valueToSet, bool undo, PropertyDefinition propertyDefinition)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            change.Node.Count = (int) valueToSet;
        }

        private void PropagateCount(Node node, int oldCount, int newCount, PropertyDefinition propertyDefinition)
        {
            if (_helper.IsScoped(node))
            {
                // Children are left unchanged while an undo is running.
                if (!node.RuntimeContext.Runtime.IsUndoOperationInProgress())
                {
                    _helper.GetInScopeChildren(node).ForEach(s =>
                    {
                        // Integer arithmetic with the multiplication first: a child value of 3,
                        // with the count going from 2 to 3, gives 3 * 3 / 2 = 4 and drops the
                        // fraction. Dividing first, as in 3 * (3 / 2), would give 3.
                        var quantity = s.PropertyBag.GetProperty<int>(propertyDefinition.PropertyId) * newCount / oldCount;                        

                        s.PropertyBag.SetProperty(propertyDefinition.PropertyId, quantity);
                    });
                }
            }
        }

        private int AllowedMaxCountOfProduct(Node node)
        {
            // A rooted node whose product lacks quantity support is limited to one.
            if (!_helper.SupportsQuantity(node.ProductInfo) && node.IsRooted)
            {
                return 1;
            }
            else
            {
                var tree = ParentToNodeTreeInterface(node);

                // A missing interface or a negative multiplicity sets no model limit, so MaxCount
                // applies.
                if (tree == null || tree.Multiplicity < 0)
                {
                    return MaxCount;
                }
                else
                {
                    return tree.Multiplicity;
                }
            }
        }

        /// <summary>
        /// Get the tree interface of the node's parent connecting to the node; if the node has no parent temp, null is returned.
        /// </summary>
        /// <param name="node">node</param>
        /// <returns>tree interface</returns>
        private InterfaceInfo ParentToNodeTreeInterface(Node node)
        {
            // Takes the node's first tree down interface and returns the parent's up interface
            // with the same id. If there is no parent or temp parent, the null-conditional yields
            // null.
            var interfaceToParent = node.ProductInfo.DownInterfaces.FirstOrDefault(i => i.IsTree);
            var parent = _helper.GetParentOrTemp(node);
            return parent?.ProductInfo.UpInterfaces.FirstOrDefault(i => i.Id == interfaceToParent?.Id);
        }
    }
}
