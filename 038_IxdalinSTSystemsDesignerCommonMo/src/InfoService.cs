/*
 * Picks the info provider for a node through the type name stored in the node's "InfoProvider"
 * attribute. Without that attribute, it falls back to the provider whose type is named
 * DefaultInfoProvider. GetInfo then builds a NodeInfo from that provider's icon, image, title,
 * availability and documents.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp;

using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using Foundation;

/// <summary>
/// Provides info service.
/// </summary>
public class InfoService : IInfoService
{
    private IEnumerable<IInfoProvider> _providers;
    private IInfoProvider _defaultProvider;

    public InfoService(IEnumerable<IInfoProvider> providers)
    {
        this._providers = providers;
        // Null when no provider of that type name is injected.
        this._defaultProvider = this._providers.FirstOrDefault(p => p.GetType().Name == "DefaultInfoProvider");
    }

    public IInfoProvider GetInfoProvider(Node node)
    {
        ArgumentChecker.ThrowIfNull(() => node);
        IModelHelper helper = node.RuntimeContext.Helper;
        if (node.ProductInfo.Attributes.TryGet(helper.GetAttributeId("InfoProvider"), out string info))
        {
            // First throws when no injected provider has the named type; this case does not fall
            // back to the default provider.
            return this._providers.First(p => p.GetType().Name == info);
        }

        return this._defaultProvider;
    }

    public NodeInfo GetInfo(Node node)
    {
        IInfoProvider infoProvider = this.GetInfoProvider(node);
        return new NodeInfo
        {
            Icon = infoProvider.GetIcon(node),
            Photo = infoProvider.GetImage(node),
            Title = infoProvider.GetTitle(node),
            AvailabilityStatus = infoProvider.GetAvailabilityStatus(node),
            Documents = infoProvider.GetNodeDocuments(node)
        };
    }
}
