/*
 * Keeps a restricted error on products whose VDE 0833 non-compliance attribute equals 1, following
 * connections and the project country. Connecting such a node through the loop, primary-line or
 * wireless-line client interfaces queues it into the runtime pipeline with this object as
 * calculator, while disconnecting removes its error at once. A ProjectCountry change re-queues
 * every flagged node in the changed node's subtree. Calculate then checks the localized rule and
 * either registers the error, worded from the product's category and design names, or removes it.
 * The attribute name is the error key, so every register and unregister call addresses the same
 * entry.
 */
using System;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

public class CheckProductsNotComplaintVde0833Handler : IRuntimeChangeConnectionObserver,
    IRuntimeService,
    IRuntimeChangePropertyObserver,
    IPipelineCalculator
{
    /// <summary>
    /// Attribute value that marks a product as not compliant; any other value, or a missing
    /// attribute, leaves the node untouched.
    /// </summary>
    private const int NotCompliant = 1;
    private readonly IRuntimeContext _runtimeContext;
    private readonly IModelErrorRegister _modelErrorRegister;
    private readonly IModelHelper _helper;
    private readonly ILocalizedRules _localizedRules;
    private readonly IProductNameHander _productNameHandler;
    /// <summary>
    /// Resolved once here so each connection or property event only needs an attribute lookup by
    /// id.
    /// </summary>
    private readonly int _notCompliantToVde0833AttributeId;

    public CheckProductsNotComplaintVde0833Handler(IModelErrorRegister modelErrorRegister,
        IModelHelper helper,
        IRuntimeChangeController runtimeChangeController,
        ILocalizedRules localizedRules,
        IRuntimeContext runtimeContext,
        IProductNameHander productNameHandler)
    {
        ArgumentChecker.ThrowIfNullFast(helper);
        ArgumentChecker.ThrowIfNullFast(runtimeChangeController);
        _runtimeContext = runtimeContext;
        _modelErrorRegister = modelErrorRegister;
        _helper = helper;
        _localizedRules = localizedRules;
        _productNameHandler = productNameHandler;

        var loopElementsToLoopId = _helper.GetInterfaceIdByName(FireModelDefinitions.LoopElementsToLoop);
        var generalComponentsInterfaceId =
            _helper.GetInterfaceIdByName(FireModelDefinitions.Interface4CONPrimaryLineClients);
        var wirelessLineInterfaceId = _helper.GetInterfaceIdByName(FireModelDefinitions.InterfaceWirelessLineClients);

        _notCompliantToVde0833AttributeId =
            _helper.GetAttributeId(FireModelDefinitions.NotCompliantToVDE0833Attribute);

        // Only these three interfaces deliver connection changes to ConnectionChanged; the
        // ProjectCountry subscription drives PropertyChanged.
        runtimeChangeController.SubscribeConnectionChanged(loopElementsToLoopId, this);
        runtimeChangeController.SubscribeConnectionChanged(generalComponentsInterfaceId, this);
        runtimeChangeController.SubscribeConnectionChanged(wirelessLineInterfaceId, this);
        runtimeChangeController.SubscribePropertyChanged("ProjectCountry", this);
    }

    public void Calculate(Node node, SearchContext context)
    {
        ArgumentChecker.ThrowIfNullFast(node);
        // The localized rule is evaluated on every call, so re-running Calculate after a country
        // change can remove an error registered under the earlier rule.
        if (_localizedRules.IsValid("Vde0833_ProductsNotCompliant"))
        {
            var categoryName = _productNameHandler.GetNameByAspects(node, new[] { "Category" });
            var designName = _productNameHandler.GetNameByAspects(node, new[] { "Design" });
            var message = string.Format(Resources.NotCompliantToVDE0833, categoryName, designName);
            // The second argument is null here, and the attribute name serves as the error key
            // that both Unregister calls also use.
            _modelErrorRegister.Register(node,
                null,
                FireModelDefinitions.NotCompliantToVDE0833Attribute,
                message,
                ErrorTypes.Restricted | ErrorTypes.Error | ErrorTypes.Recognized);
        }
        else
        {
            _modelErrorRegister.Unregister(node, FireModelDefinitions.NotCompliantToVDE0833Attribute);
        }
    }

    public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
    {
        ArgumentChecker.ThrowIfNullFast(change);
        var node = change.Node;

        // A false TryGet short-circuits the condition, so products without the attribute are never
        // queued or unregistered here.
        if(node.ProductInfo.Attributes.TryGet(_notCompliantToVde0833AttributeId, out int notCompliantToVDE0833) &&
            notCompliantToVDE0833 == NotCompliant)
        {
            // Connecting defers the decision to Calculate through the pipeline; disconnecting
            // drops the error directly without going through the pipeline.
            if (change.Connect)
            {
                _runtimeContext.Runtime.AddToPipeline(this, node);
            }
            else
            {
                _modelErrorRegister.Unregister(node, FireModelDefinitions.NotCompliantToVDE0833Attribute);
            }

        }
    }

    public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
    {
        ArgumentChecker.ThrowIfNullFast(change);

        // ProjectCountry is the only subscribed property, and this check keeps any other property
        // id from re-queuing nodes.
        if (change.PropertyId.Equals("ProjectCountry", StringComparison.Ordinal))
        {
            // GetChildren walks the whole subtree (the node itself first), so flagged products
            // at any depth are re-queued.
            _helper.GetChildren(change.Node)
                .Where(p => p.ProductInfo.Attributes.TryGet(_notCompliantToVde0833AttributeId, out int notCompliantToVDE0833) &&
                            notCompliantToVDE0833 == NotCompliant)
                .ForEach(p => _runtimeContext.Runtime.AddToPipeline(this, p));
        }
    }
}
