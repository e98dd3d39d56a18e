/*
 * Builds one fixed hint text from the names of two catalog products, I8R1 and a linear heat
 * detector, which are looked up by product id and named by aspect through the product name
 * handler. The text is composed once in the constructor, and the same string is returned for every
 * node.
 */
using System;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// This class calculate the special UI hint for I8R1.LinearHeatAndBeamDetectorsText
    /// </summary>
    internal class LinearHeatAndBeamDetectorUiInfoHandler : IPropertyGetter
    {
        private const int I8R1ProductId = 318;
        private const int LinearHeatDetectorProductId = 615;
        private readonly string _linearHeatDetectorUiInfo;

        public LinearHeatAndBeamDetectorUiInfoHandler(IModelHelper modelHelper, IProductNameHander productNameHandler)
        {
            // First throws if either product id is missing from the model, so construction fails
            // instead of producing a partial text.
            var i8r1Info = modelHelper.AllProducts.First(p => p.Id == I8R1ProductId);
            var linearHeatDetectorInfo = modelHelper.AllProducts.First(p => p.Id == LinearHeatDetectorProductId);

            var i8r1Device = productNameHandler.GetNameByAspects(i8r1Info, "Category") + ", "
                                                                               + productNameHandler.GetNameByAspects(i8r1Info, "DeviceType");

            var deviceThatCanBeConnectedToModule = productNameHandler.GetNameByAspects(linearHeatDetectorInfo, "DeviceType") + ", "
                                                                                       + productNameHandler.GetNameByAspects(linearHeatDetectorInfo, "AlarmDisplay");

            // The detector's device type and alarm display names fill the first format argument,
            // and the I8R1 category and device type fill the second.
            _linearHeatDetectorUiInfo = string.Format(Resources.ConventionalConnectedToModuleInfo, deviceThatCanBeConnectedToModule, i8r1Device);
        }

        public object GetValue(Node node, PropertyDefinition propertyDefinition)
        {
            if (node == null)
            {
                throw new ArgumentNullException(nameof(node));
            }

            // The node only has to be non-null; its content does not affect the result.
            return _linearHeatDetectorUiInfo ?? "";
        }
    }
}
