/*
 * Returns true for a node whose product id appears among the products of the auxiliary power,
 * BCM-to-panel, FPP-to-panel or other-power-source-to-panel interfaces. The id set is collected
 * once in the constructor and is only read after that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class FourWireDeviceHandler : IPropertyGetter
    {
        private readonly HashSet<int> _4wireDevices;

        public FourWireDeviceHandler(IModelHelper modelHelper)
        {
            var fourWireInterfaces = modelHelper.GetInterfaceByName(FireModelDefinitions.AuxPowerInterface)
                .Concat(modelHelper.GetInterfaceByName(FireModelDefinitions.BcmToPanel))
                .Concat(modelHelper.GetInterfaceByName(FireModelDefinitions.FppToPanelInterface))
                .Concat(modelHelper.GetInterfaceByName(FireModelDefinitions.OtherPowerSourceToPanelInterface));

            _4wireDevices = new HashSet<int>(
                fourWireInterfaces
                    .SelectMany(i => i.Products)
                    .Select(p => p.Id)
                    .Distinct());
        }

        public object GetValue(Node node, PropertyDefinition propertyDefinition)
        {
            if (node == null)
            {
                throw new ArgumentNullException(nameof(node));
            }

            // Returns a boxed bool; a product found on none of these interfaces gives false.
            return _4wireDevices.Contains(node.ProductInfo.Id);
        }
    }
}
