/*
 * Exposes one battery capacity property on a node, backed by either the large or the small battery
 * capacity property, chosen by the node's battery size value. Each read and write goes to
 * whichever backing property applies at the time of the call. Changes to either backing capacity,
 * the installation type or the battery size are re-published through the change controller as a
 * change of the battery capacity property. This lets observers of that property learn that its
 * effective value may have moved.
 */
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Property Handler for FireModelDefinitions.BatteryCapacityProperty.
    ///
    /// This property handler manages the battery capacity and reflects it in the ui.
    /// </summary>
    internal class BatteryCapacityPropertyHandler : IPropertyGetter, IPropertySetter, IRuntimeChangePropertyObserver
    {
        /// <summary>
        /// Used by PropertyChanged to re-publish the derived change.
        /// </summary>
        private readonly IRuntimeChangeController _changeController;

        public BatteryCapacityPropertyHandler(IRuntimeChangeController changeController)
        {
            ArgumentChecker.ThrowIfNullFast(changeController);
            changeController.SubscribePropertyChanged(FireModelDefinitions.LargeBatteryCapacityProperty, this);
            changeController.SubscribePropertyChanged(FireModelDefinitions.SmallBatteryCapacityProperty, this);
            changeController.SubscribePropertyChanged(FireModelDefinitions.InstallationTypeProperty, this);
            changeController.SubscribePropertyChanged(FireModelDefinitions.BatterySizeProperty, this);
            _changeController = changeController;
        }

        public object GetValue(Node node, PropertyDefinition propertyDefinition)
        {
            ArgumentChecker.ThrowIfNullFast(node);

            var referencePropertyId = ResolvePropertyId(node);

            return node.PropertyBag.GetProperty(referencePropertyId);
        }

        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);

            // Old and new values are passed as null, so observers learn only that the capacity
            // changed; the Initialization flag of the source change is carried over.
            _changeController.PropertyChanged(new RuntimeChangeProperty(change.Node, FireModelDefinitions.BatteryCapacityProperty, null, null, change.Initialization), context);
        }

        public bool SetValue(Node node, PropertyDefinition propertyDefinition, object newValue)
        {
            ArgumentChecker.ThrowIfNullFast(node);

            var batteryCapacity = ResolvePropertyId(node);
            var propertyDefinitions = node.PropertyBag.GetPropertyDefinitions();
            var property = propertyDefinitions.FirstOrDefault(pd =>
                pd.PropertyId == batteryCapacity);

            // The write goes to the backing property chosen at this moment, and every call returns
            // true.
            node.PropertyBag.SetProperty(batteryCapacity, newValue);
            return true;
        }

        /// <inheritdoc />
        public void Undo(RuntimeChangeProperty change, object valueToSet, bool undo, PropertyDefinition propertyDefinition)
        {
        }

        private string ResolvePropertyId(Node node)
        {
            // Stays empty when the battery size matches neither known value.
            var referencePropertyId = "";
            // The battery size property, not the installation type, selects the backing property;
            // a value that is not a string becomes null and matches neither branch.
            var installationType = node.PropertyBag.GetProperty(FireModelDefinitions.BatterySizeProperty) as string;

            if (installationType == FireModelDefinitions.LargeBatterySizeValue)
            {
                referencePropertyId = FireModelDefinitions.LargeBatteryCapacityProperty;
            }
            else if (installationType == FireModelDefinitions.SmallBatterySizeValue)
            {
                referencePropertyId = FireModelDefinitions.SmallBatteryCapacityProperty;
            }

            return referencePropertyId;
        }
    }
}
