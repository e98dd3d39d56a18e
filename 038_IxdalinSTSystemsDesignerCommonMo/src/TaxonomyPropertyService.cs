namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    /// <summary>
    /// Taxonomy properties: each aspect of a product's taxonomy (Category, Type, ...) is shown as
    /// a property of its node, named through the product's aspect-to-property mapping. Its value is
    /// the aspect's value id; choosing another value replaces the node by the product of the same
    /// interface whose taxonomy has that value and agrees most with the other aspects. It also
    /// keeps the products chosen for a node's secondary/accessory interfaces until the backlog
    /// connects them.
    /// </summary>
    public class TaxonomyPropertyService : ITaxonomyPropertyService
    {
        private const string DefaultLocation = "LocationFullLine";

        private readonly IModelHelper _modelHelper;
        private readonly ITaxonomyPropertyHelper _taxonomyHelper;
        private readonly IPrefferedProductService _prefferedProductService;
        private readonly IPropertyScopeRegistry _scopeRegistry;
        private readonly ILocalizationService _localizationService;
        private readonly ILanguageService _languageService;
        private readonly Dictionary<string, PropertyDecriptorDefinition> _descriptors = new Dictionary<string, PropertyDecriptorDefinition>();
        private readonly ConditionalWeakTable<Node, List<ProductInfo>> _selections = new ConditionalWeakTable<Node, List<ProductInfo>>();

        public TaxonomyPropertyService(
            IModelHelper modelHelper,
            ITaxonomyPropertyHelper taxonomyHelper,
            IPrefferedProductService prefferedProductService,
            IPropertyScopeRegistry scopeRegistry,
            ILocalizationService localizationService,
            ILanguageService languageService)
        {
            _modelHelper = modelHelper;
            _taxonomyHelper = taxonomyHelper;
            _prefferedProductService = prefferedProductService;
            _scopeRegistry = scopeRegistry;
            _localizationService = localizationService;
            _languageService = languageService;
        }

        public List<PropertyDecriptorDefinition> Descriptors => _descriptors.Values.ToList();

        public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, IRuntimeInterfaceBehavior behavior, IRuntimeHelper helper, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(interfaceInfo);
            ArgumentChecker.ThrowIfNullFast(helper);
            if (!_selections.TryGetValue(node, out var selection))
            {
                // Nothing was chosen for this interface: it stays empty and needs nothing.
                return true;
            }

            var products = selection.Where(p => interfaceInfo.Products.Contains(p)).ToList();
            foreach (var product in products)
            {
                if (!helper.CanConnect(product, node.Count, interfaceInfo, node))
                {
                    return false;
                }

                helper.CreateNewAndConnect(product, node.Count, interfaceInfo, node, context);
                selection.Remove(product);
            }

            return true;
        }

        public ProductInfo GetPreffered(InterfaceInfo[] interfacesInfo, Node parent)
        {
            return _prefferedProductService.GetPreffered(parent, interfacesInfo);
        }

        public IEnumerable<PropertyDecriptorDefinition> GetProperties(Node node, bool selector, InterfaceInfo[] interfacesInfo = null)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            var product = node.ProductInfo;
            if (product.Taxonomy == null)
            {
                return Enumerable.Empty<PropertyDecriptorDefinition>();
            }

            var interfaceInfo = interfacesInfo?.FirstOrDefault();
            return product.Taxonomy.Aspects
                .Skip(_taxonomyHelper.GetTaxonomyPositionShift(product))
                .Select(aspect => GetDescriptor(product, interfaceInfo, aspect))
                .ToList();
        }

        public bool TryGetPropertyDefinition(string property, Node node, out PropertyDefinition propertyDefinition)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            propertyDefinition = null;
            var product = node.ProductInfo;
            var aspectId = _taxonomyHelper.GetAspectIdByProperty(product, property);
            var aspect = product.Taxonomy?.Aspects.FirstOrDefault(a => a.AspectId == aspectId);
            if (aspect == null)
            {
                return false;
            }

            propertyDefinition = GetDescriptor(product, null, aspect).Definition;
            return true;
        }

        public object GetValue(Node node, ProductInfo productInfo, InterfaceInfo interfaceInfo, PropertyDefinition propertyDefinition)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(propertyDefinition);
            var aspectId = _taxonomyHelper.GetAspectIdByProperty(node.ProductInfo, propertyDefinition.PropertyId);
            return node.ProductInfo.Taxonomy?.Aspects.FirstOrDefault(a => a.AspectId == aspectId)?.ValueId;
        }

        public bool SetValue(Node node, ProductInfo productInfo, InterfaceInfo interfaceInfo, PropertyDefinition propertyDefinition, object newValue)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(propertyDefinition);
            var current = node.ProductInfo;
            var aspectId = _taxonomyHelper.GetAspectIdByProperty(current, propertyDefinition.PropertyId);
            var value = newValue as string;
            if (current.Taxonomy == null || Equals(GetValue(node, productInfo, interfaceInfo, propertyDefinition), value))
            {
                return false;
            }

            var parent = _modelHelper.GetParent(node, out var parentInterface);
            var replaceInterface = parentInterface ?? interfaceInfo;
            var candidates = replaceInterface?.Products ?? _modelHelper.GetParents(current).SelectMany(p => p.UpInterfaces).SelectMany(i => i.Products).Distinct();
            var replacement = candidates
                .Where(p => p.Taxonomy != null && p.Taxonomy.Aspects.Any(a => a.AspectId == aspectId && a.ValueId == value))
                .OrderByDescending(p => p.Taxonomy.Aspects.Count(a => current.Taxonomy.Aspects.Any(c => c.AspectId == a.AspectId && c.ValueId == a.ValueId)))
                .ThenBy(p => p.Taxonomy.Priority)
                .ThenBy(p => p.Id)
                .FirstOrDefault();
            if (replacement == null || replacement == current)
            {
                return false;
            }

            node.RuntimeContext.Runtime.DoTransaction(
                (helper, context) => helper.Replace(node, replacement, null, context, parent == null ? null : replaceInterface),
                nameof(SetValue));
            return true;
        }

        public void AddToTaxonomySelection(Node node, ProductInfo productToAdd)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(productToAdd);
            _selections.GetOrCreateValue(node).Add(productToAdd);
        }

        private PropertyDecriptorDefinition GetDescriptor(ProductInfo product, InterfaceInfo interfaceInfo, TaxonomyAspect aspect)
        {
            var property = _taxonomyHelper.GetPropertyByAspectId(product, aspect.AspectId);
            var key = product.Id + "/" + property;
            if (!_descriptors.TryGetValue(key, out var descriptor))
            {
                var handler = new TaxonomyPropertyHandler(this, product, interfaceInfo, AspectDisplays(product, aspect.AspectId));
                var definition = new PropertyDefinition(property, typeof(string), _scopeRegistry, new DisplayNameProvider(_localizationService, _languageService, property))
                {
                    Getter = handler,
                    Setter = handler,
                    Formatter = handler,
                }.AsGlobal();
                descriptor = new PropertyDecriptorDefinition
                {
                    Definition = definition,
                    TemplateDefinition = new PropertyTemplateDefinition(property, _taxonomyHelper.GetTaxonomyPropertySelectorTemplate(product, aspect.AspectId), DefaultLocation),
                };
                _descriptors.Add(key, descriptor);
            }

            return descriptor;
        }

        /// <summary>
        /// Display texts of every value the aspect takes among the products of the model, by value
        /// id and language, for the formatter.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> AspectDisplays(ProductInfo product, string aspectId)
        {
            var result = new Dictionary<string, Dictionary<string, string>>();
            foreach (var aspect in _modelHelper.GetParents(product)
                         .SelectMany(p => p.UpInterfaces).SelectMany(i => i.Products)
                         .Concat(new[] { product })
                         .Where(p => p.Taxonomy != null)
                         .SelectMany(p => p.Taxonomy.Aspects)
                         .Where(a => a.AspectId == aspectId && a.ValueId != null))
            {
                result[aspect.ValueId] = aspect.ValueDisplays;
            }

            return result;
        }
    }
}
