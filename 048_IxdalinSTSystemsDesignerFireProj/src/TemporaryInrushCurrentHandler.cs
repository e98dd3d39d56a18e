using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class TemporaryInrushCurrentHandler : ITemporaryInrushCurrentHandler
    {
        private readonly IModelHelper _modelHelper;
        private readonly int _isInrushConsiderToAuxCalc;
        private readonly PowerSchemeCalculator _powerSchemeCalculator;

        public TemporaryInrushCurrentHandler(IModelHelper modelHelper, PowerSchemeCalculator powerSchemeCalculator)
        {
            _modelHelper = modelHelper;
            _powerSchemeCalculator = powerSchemeCalculator;
            // The attribute id is resolved once here, so each child check in the filter is a plain
            // integer lookup.
            _isInrushConsiderToAuxCalc =
                _modelHelper.GetAttributeId(FireModelDefinitions.IsInrushConsiderToAuxCalcAttribute);
        }

        /// <summary>
        ///     Calculates inrush and current consumption for the child elements and return an offset.
        ///     Only child elements whose product is marked to consider inrush in the aux calculation are taken into account.
        /// </summary>
        /// <param name="element">The element to do calculation for children.</param>
        /// <returns> The worst case inrush current with respect to alarm current consumption</returns>
        public decimal GetChildrenInrushCurrent(AuxConsumer element)
        {
            var inrush = _modelHelper.GetChildren(element.Node)?
                .Where(p => p.ProductInfo.Attributes.ContainsInt(_isInrushConsiderToAuxCalc))
                .Sum(item =>
                {
                    // Both terms scale by the item count, e.g. inrush 0.5, alarm 0.2, count 3
                    // gives 1.5 - 0.6 = 0.9 added to the sum.
                    var current = _powerSchemeCalculator.GetProductCurrent(item);
                    // The result can be negative when alarm consumption exceeds inrush, which
                    // lowers the total offset.
                    return current.AuxLine.Inrush * item.Count -
                           current.MaxAlarmCurrentConsumption * item.Count;
                });
            // No children list yields zero; an empty filtered list also sums to zero.
            return inrush ?? decimal.Zero;
        }
    }
}
