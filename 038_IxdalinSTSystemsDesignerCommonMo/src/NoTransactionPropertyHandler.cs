namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    using Ixdalin.ST.SystemsDesigner.Foundation;

    /// <summary>
    /// Setter for view flags (such as IsCopied) that are written outside any transaction: the
    /// value is stored and announced at once, and it takes no part in undo or the BOM.
    /// </summary>
    public class NoTransactionPropertyHandler : IPropertySetter
    {
        public bool SetValue(Node node, PropertyDefinition propertyDefinition, object newValue)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(propertyDefinition);
            var oldValue = propertyDefinition.Getter.GetValue(node, propertyDefinition);
            propertyDefinition.Validator?.ValidateValue(node, propertyDefinition, ref newValue);
            if (DefaultPropertySetter.PropertyValuesEquals(oldValue, newValue))
            {
                return false;
            }

            node.PropertyBag.InternalStorage[propertyDefinition.PropertyId] = newValue;
            node.PropertyBag.RaiseChanged(propertyDefinition.PropertyId);
            return true;
        }

        public void Undo(RuntimeChangeProperty change, object valueToSet, bool undo, PropertyDefinition propertyDefinition)
        {
            // Nothing is recorded, so there is nothing to undo.
        }
    }
}
