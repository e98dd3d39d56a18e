/*
 * Works out a node's dedication group number from product data, returning -1 when the node counts
 * as not dedicated. Adjoined installation, set on the node or on an accessory's parent, and a
 * standby time at or below a product-specific threshold both force -1. Otherwise the PIM property
 * NumberOfPossibleElementsTransmissionPath gives the group, or -1 when it is absent.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.PIM;
using Ixdalin.ST.SystemsDesigner.Foundation;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

internal class DedicationHelper
{
    public const int NonDedicatedGroup = -1;
    private readonly IModelHelper _modelHelper;
    private readonly IProductInfoProvider _pim;
    private readonly int _ignoreDedicationByStandbyTimeAttributeId;

    public DedicationHelper(IModelHelper modelHelper, IProductInfoProvider pim)
    {
        _modelHelper = modelHelper;
        _pim = pim;
        _ignoreDedicationByStandbyTimeAttributeId = _modelHelper.GetAttributeId(FireModelDefinitions.IgnoreDedicationByStandbyTimeAttribute);
    }

    /// <summary>
    /// With considerAdjoined false the adjoined check is skipped, so only the standby threshold and
    /// the PIM value decide the result.
    /// </summary>
    public int GetDedicationGroup(Node node, bool considerAdjoined = true)
    {
        ArgumentChecker.ThrowIfNullFast(node);

        if (considerAdjoined)
        {
            var isAccessory = node.ProductInfo.DownInterfaces.Any(i => i.Model.Behavior == "Accessory");
            
            if (node.PropertyBag.GetProperty<bool>(FireModelDefinitions.AdjoinedInstallationProperty) ||
                (isAccessory && _modelHelper.GetParent(node).PropertyBag.GetProperty<bool>(FireModelDefinitions.AdjoinedInstallationProperty)))
            {
                // Adjoined means it can be mounted on another device. Then it is not a standalone device and thus not dedicated.
                return NonDedicatedGroup;
            }
        }

        var ctn = node.ProductInfo.Ctn;
        var dedicationZones = _pim.GetProductProperty(ctn, "NumberOfPossibleElementsTransmissionPath");
        // The threshold comes from the node's own attribute and is compared with its grandparent's
        // standby time: threshold 24 with standby 24 gives -1, while standby 30 falls through.
        if (node.ProductInfo.Attributes.TryGet(_ignoreDedicationByStandbyTimeAttributeId, out int standbyTimeThreshold))
        {
            var parent = _modelHelper.GetParent(node);

            if (_modelHelper.GetParent(parent).PropertyBag.GetProperty<int>(FireModelDefinitions.StandbyTimeProperty) <=
                standbyTimeThreshold)
            {
                return NonDedicatedGroup;
            }
        }
        if (dedicationZones is null)
        {
            return NonDedicatedGroup;
        }

        // The PIM value must be an integer string: "4" gives group 4, and non-numeric text makes
        // int.Parse throw FormatException.
        return int.Parse(dedicationZones.Value);
    }
}
