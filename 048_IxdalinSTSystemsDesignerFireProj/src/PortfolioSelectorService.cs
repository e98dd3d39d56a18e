/*
 * On each ProjectCountry change, decides whether the product selector is blocked because none of
 * the portfolio-indicated products is available for the runtime root. The result is stored as
 * BlockSelector on the root, and a single warning attached to ProjectCountry names the new country
 * while blocking holds. The product list is filtered once at construction and reused for every
 * change.
 */
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

internal class PortfolioSelectorService : IRuntimeService, IRuntimeChangePropertyObserver
{
    private readonly IPortfolioService _portfolioService;
    private readonly IModelHelper _modelHelper;
    private readonly IModelErrorRegister _errorRegister;
    private readonly ILocalizationService _localizationService;
    private readonly ProductInfo[] _products;

    public PortfolioSelectorService(IPortfolioService portfolioService, IModelHelper modelHelper, IRuntimeChangeController runtimeChange,
        IModelErrorRegister errorRegister, ILocalizationService localizationService) 
    {
        _portfolioService = portfolioService;
        _modelHelper = modelHelper;
        _errorRegister = errorRegister;
        _localizationService = localizationService;
        var portfolioIndicator = _modelHelper.GetAttributeId(FireModelDefinitions.PortfolioIndicatorAttribute);
        // only those products which have the portfolio indicator attribute can be blocked by the portfolio
        _products = _modelHelper.AllProducts.Where(p => p.Attributes.ContainsInt(portfolioIndicator)).ToArray();

        runtimeChange.SubscribePropertyChanged("ProjectCountry", this);
    }

    public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
    {
        ArgumentChecker.ThrowIfNullFast(change);

        var root = change.Node.RuntimeContext.Runtime.Root;
        // Blocks only when no product is available; an empty product list makes Any false and
        // therefore always blocks.
        var block = !_products.Any(p => _portfolioService.IsAvailable(root, p));
        root.PropertyBag.SetProperty("BlockSelector", block);

        // Removing first means a country that becomes supported clears the warning left by an
        // earlier, unsupported one.
        _errorRegister.Unregister(root, "PortfolioSelectorService");

        if (block)
        {
            // NewValue is cast to string and used as a localization key, so the message shows the
            // localized text for the new country value.
            _errorRegister.Register(root, "ProjectCountry",
                "PortfolioSelectorService",
                string.Format(Resources.PortfolioNotSupportedError, _localizationService[(string) change.NewValue]),
                ErrorTypes.WarningError);
        }
    }
}
