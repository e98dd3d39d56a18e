/*
 * Marks products as unavailable according to the ProjectCountry property, using per-country
 * product statuses from the portfolio cache. The constructor subscribes to changes of that
 * property and to undo of property changes. Both paths go through OnFilter, which rebuilds the set
 * of unavailable product ids from the new value, or from the old one when undoing, and raises
 * FilterChanged. IsAvailable answers from that set alone, and GetErrorMessage builds the text for
 * a product the country does not offer.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;
using Ixdalin.ST.SystemsDesigner.Common.Model.Imp.TextResources;
using System;
using System.Collections.Generic;
using System.Linq;

#nullable enable
namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp;
internal class CountryAvailabilityFilterRule : IAvailabilityFilterPropertyRule, IAvailabilityFilterRule, IRuntimeChangeUndoObserver, IRuntimeChangePropertyObserver
{
  private readonly IRuntime _runtime;
  private readonly IModelHelper _modelHelper;
  private readonly IProductNameHander _productNameHander;
  private readonly ILocalizationService _localizationService;
  private readonly PortfolioServiceCache _portfolioServiceCache;
  /// <summary>
  /// Starts empty, so every product counts as available until the first country value is filtered;
  /// it is replaced as a whole, never edited in place.
  /// </summary>
  private HashSet<int> _unavailableProducts;
  /// <summary>
  /// Returns a new one-element array on every read; the constructor and Undo both check property
  /// ids against it.
  /// </summary>
  public string[] PropertiesToSubscribe => new string[1]
  {
    "ProjectCountry"
  };

  public CountryAvailabilityFilterRule(IRuntime runtime, IModelHelper helper, IProductNameHander productNameHander, ILocalizationService localizationService, PortfolioServiceCache portfolioServiceCache, IRuntimeChangeController runtimeChangeController)
  {
    this._runtime = runtime;
    this._modelHelper = helper;
    this._productNameHander = productNameHander;
    this._localizationService = localizationService;
    this._portfolioServiceCache = portfolioServiceCache;
    ((ICollection<string>) this.PropertiesToSubscribe).ForEach<string>((Action<string>) (property => runtimeChangeController.SubscribePropertyChanged(property, (IRuntimeChangePropertyObserver) this)));
    // The undo subscription is by change type, which is why Undo can cast each change it receives
    // to RuntimeChangeProperty before testing the property id.
    runtimeChangeController.SubscribeUndo(typeof (RuntimeChangeProperty), (IRuntimeChangeUndoObserver) this);
    this._unavailableProducts = new HashSet<int>();
  }

  /// <summary>
  /// Ignores undo of other properties. For ProjectCountry, the undo flag picks the old value when
  /// true and the new value otherwise, and the event reports the call as coming from undo.
  /// </summary>
  public void Undo(RuntimeChange change, bool undo, SearchContext context)
  {
    RuntimeChangeProperty runtimeChangeProperty = (RuntimeChangeProperty) change;
    if (!((IEnumerable<string>) this.PropertiesToSubscribe).Contains<string>(runtimeChangeProperty.PropertyId))
      return;
    this.OnFilter(change, undo, true);
  }

  public void PropertyChanged(RuntimeChangeProperty change, SearchContext context) => this.OnFilter((RuntimeChange) change, false, false);

  public event EventHandler<UnavailableProductsChangedEventArgs>? FilterChanged;

  public string GetErrorMessage(ProductInfo product, Node ?node = null)
  {
    string productNames = "";
    string property = this._runtime.Root.PropertyBag.GetProperty<string>("ProjectCountry");
    string countryName = this._localizationService[property];
    // Generic products are named from at most their first two taxonomy aspect ids; with no
    // taxonomy or no aspects, the name helper gets an empty array.
    if (product.Model.Type == ProductTypes.Generic)
    {
      List<string> aspectsList = new List<string>();
      TaxonomyItem? taxonomy = product.Taxonomy;
      List<TaxonomyAspect>? aspects = taxonomy != null ? taxonomy.Aspects : (List<TaxonomyAspect>?) null;
      if (aspects != null)
        aspects.Take<TaxonomyAspect>(2).ForEach<TaxonomyAspect>((Action<TaxonomyAspect>) (a => aspectsList.Add(a.AspectId)));
      productNames = this._productNameHander.GetNameByAspects(product, aspectsList.ToArray());
    }
    else
    {
      // Other products list the children of node that carry a PortfolioMarker whose ErrorNode is
      // that same node instance. Their CTNs are joined with "; ", so children with CTNs A and B
      // give "A; B", and a missing CTN adds an empty entry.
      List<Node> list = this._modelHelper.GetChildren(node).Where<Node>((Func<Node, bool>) (n =>
      {
        PortfolioMarker[] property = n.PropertyBag.GetProperty<PortfolioMarker[]>("PortfolioMarker");
        return property != null && ((IEnumerable<PortfolioMarker>) property).Where<PortfolioMarker>((Func<PortfolioMarker, bool>) (m => (object) m.ErrorNode == (object?) node)).Any<PortfolioMarker>();
      })).ToList<Node>();
      productNames = string.Join("; ", list.Select<Node, string>((Func<Node, string>) (n => ((IEnumerable<ProductInfo>) this._modelHelper.AllProducts).FirstOrDefault<ProductInfo>((Func<ProductInfo, bool>) (ap => ap.Id == n.ProductInfo.Id)).Ctn ?? "")));
    }
    // The localized country name and the product list are the two format arguments.
    return string.Format(TextResources.Resources.PortfolioError, countryName, productNames);
  }

  private void OnFilter(RuntimeChange change, bool isUndo = false, bool calledFromUndo = false)
  {
    ArgumentChecker.ThrowIfNullFast(change);
    RuntimeChangeProperty runtimeChangeProperty = (RuntimeChangeProperty) change;
    string? propertyValue;
    if (!isUndo)
    {
      object? newValue = (runtimeChangeProperty != null ? runtimeChangeProperty.NewValue : (object?) null);
      propertyValue = newValue != null ? newValue.ToString() : (string?) null;
    }
    else
    {
      object? oldValue = (runtimeChangeProperty != null ? runtimeChangeProperty.OldValue : (object?) null);
      propertyValue = oldValue != null ? oldValue.ToString() : (string?) null;
    }
    string? currentCountry = propertyValue;
    // A null value leaves the previous set unchanged and raises no event.
    if (currentCountry == null)
      return;
    this._unavailableProducts = this.FindUnavailableProducts(currentCountry);
    EventHandler<UnavailableProductsChangedEventArgs>? filterChanged = this.FilterChanged;
    if (filterChanged == null)
      return;
    IAvailabilityFilterRule availabilityFilterRule = (IAvailabilityFilterRule) this;
    // The event carries the changed node, whether the change came from undo, and this rule.
    UnavailableProductsChangedEventArgs e = new UnavailableProductsChangedEventArgs(runtimeChangeProperty!.Node, calledFromUndo, availabilityFilterRule);
    filterChanged(this, e);
  }

  private HashSet<int> FindUnavailableProducts(string currentCountry)
  {
    HashSet<int> productsByCountry = this.GetAvailableProductsByCountry(currentCountry);
    return this._modelHelper.AllProducts.Where<ProductInfo>((Func<ProductInfo, bool>) (p => !productsByCountry.Contains(p.Id))).Select<ProductInfo, int>((Func<ProductInfo, int>) (p => p.Id)).ToHashSet<int>();
  }

  private HashSet<int> GetAvailableProductsByCountry(string country)
  {
    List<ProductStatus> productStatusList;
    // A country missing from the cache yields an empty set, which makes every product unavailable.
    // Otherwise only the four listed statuses count as available, and any other status excludes
    // the product.
    return !this._portfolioServiceCache.ProductStatusByCountry.TryGetValue(country, out productStatusList) ? new HashSet<int>() : productStatusList.Where<ProductStatus>((Func<ProductStatus, bool>) (p => p.Status == "Available" || p.Status == "AvailableSoon" || p.Status == "Discontinued" || p.Status == "LimitedStock")).ToList<ProductStatus>().Select<ProductStatus, int>((Func<ProductStatus, int>) (ps => ps.ProductId)).ToHashSet<int>();
  }

  /// <summary>
  /// The node is not consulted; availability depends only on the product id.
  /// </summary>
  public bool IsAvailable(Node node, ProductInfo product) => !this._unavailableProducts.Contains(product.Id);
}
