/*
 * Resolves property definitions and display descriptors for nodes. It combines definitions
 * supplied at construction, template definitions, per-product property lists and properties
 * provided by a taxonomy service. The constructor indexes definitions by id, subscribes to undo
 * and connection changes, and then builds a per-product cache from each product's "Properties"
 * attribute and from definition scopes; most later lookups index that cache by product id. Values
 * go through each definition's getter and setter. Enablement is stored as an "<id>_" marker in the
 * node's internal storage, and undo replays both values and markers. Commits raise change
 * notifications for every property change in the transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    class PropertyService : IPropertyService, IRuntimeChangeUndoObserver, IRuntimeCommitObserver, IRuntimeChangeConnectionObserver
    {
        /// <summary>
        /// Definitions keyed by PropertyId. ToDictionary throws if two definitions share an id.
        /// </summary>
        private readonly Dictionary<string, PropertyDefinition> _hash;
        /// <summary>
        /// Templates keyed by property id. GetDescriptor adds generated templates here later, so
        /// the map grows after construction.
        /// </summary>
        private readonly Dictionary<string, PropertyTemplateDefinition> _templateHash;
        /// <summary>
        /// Descriptors registered by GetDescriptor. The last call for a property id wins.
        /// </summary>
        private readonly Dictionary<string, PropertyDecriptorDefinition> _descriptorDefinitions = new Dictionary<string, PropertyDecriptorDefinition>();
        private readonly IModelHelper _helper;
        private readonly int _propertiesId;
        private readonly ILocalizationService _localizationService;
        private readonly ILanguageService _languageService;
        private readonly ILogger _logger;
        private readonly IRuntimeChangeController _changeController;
        private readonly IRuntime _runtime;
        private readonly ITaxonomyPropertyService _taxonomyPropertyService;

        /// <summary>
        /// Per-product cache keyed by product id, filled once by BuildCache. Looking up an id that
        /// was not in AllProducts throws KeyNotFoundException.
        /// </summary>
        private Dictionary<int, PropertyProductCacheItem> _byProductsCache;

        public PropertyService(IEnumerable<PropertyDefinition> definitions,
                               IEnumerable<PropertyTemplateDefinition> templateDefs,
                               IModelHelper helper,
                               ILocalizationService localizationService,
                               IRuntimeChangeController changeController,
                               ITaxonomyPropertyService taxonomyPropertyService,
                               IRuntime runtime,
                               ILanguageService languageService,
                               ILogger logger)
        {
            _hash = definitions.ToDictionary(s => s.PropertyId);
            _templateHash = templateDefs.ToDictionary(s => s.PropertyId);
            _helper = helper;
            _propertiesId = _helper.GetAttributeId("Properties");
            _localizationService = localizationService;
            _languageService = languageService;
            _logger = logger;
            _changeController = changeController;
            _runtime = runtime;
            _taxonomyPropertyService = taxonomyPropertyService;

            // Undo casts every change it receives to RuntimeChangeProperty, which matches this
            // subscription type.
            _changeController.SubscribeUndo(typeof(RuntimeChangeProperty), this);
            _helper.TreeInterfaces.ForEach(s => _changeController.SubscribeConnectionChanged(s, this));
            // Runs last because it relies on _hash, _templateHash, _propertiesId and _helper being
            // set.
            BuildCache();
        }

        public IEnumerable<PropertyDecriptorDefinition> PropertyDecriptorDefinitions
        {
            get
            {
                return _descriptorDefinitions.Values.Concat(_taxonomyPropertyService.Descriptors);
            }
        }

        public IEnumerable<PropertyDescriptor> GetProperties(Node node, InterfaceInfo[] interfacesToChild, bool selector)
        {
            // Harvested descriptors are filtered per mode. Selector mode keeps those with a
            // selector template. List mode keeps those with a list or data projection template.
            var defs = HarvestProperties(node, interfacesToChild, selector);

            return (selector
                    ? defs.Where(s => !string.IsNullOrEmpty(s.TemplateDefinition.SelectorTemplate))
                    : defs.Where(s => !string.IsNullOrEmpty(s.TemplateDefinition.ListTemplate)
                                   || !string.IsNullOrEmpty(s.TemplateDefinition.DataProjectionTemplate))).Select(s => new PropertyDescriptor(node, s, selector, _runtime, new DisplayNameProvider(_localizationService, _languageService, s.Definition.DisplayNameProvider), _logger));
        }

        /// <summary>
        /// Static definitions take priority over taxonomy definitions. Returns null when neither
        /// source knows the id.
        /// </summary>
        public PropertyDefinition GetPropertyDefinition(string property, Node node)
        {
            PropertyDefinition def;

            if (_hash.TryGetValue(property, out def))
            {
                return def;
            }

            if (_taxonomyPropertyService.TryGetPropertyDefinition(property, node, out def))
            {
                return def;
            }

            return null;
        }

        /// <summary>
        /// When an unscoped node connects to a scoped remote node, runs the initializers of the
        /// unscoped node's product descriptors against the remote node. Throws
        /// ArgumentNullException for a null change.
        /// </summary>
        public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
        {
            if (change == null)
            {
                throw new ArgumentNullException("change");
            }

            var list = _byProductsCache[change.Node.ProductInfo.Id].Descriptors;

            if (list.Count > 0)
            {
                if (!_helper.IsScoped(change.Node) && _helper.IsScoped(change.RemoteNode))
                {
                    foreach (var item in list.Where(d => d.Definition.Initializer != null))
                    {
                        item.Definition.Initializer.Initialize(change.RemoteNode, item.Definition, change.Loading, context);
                    }
                }
            }
        }

        /// <summary>
        /// On commit, raises a change notification for each recorded property change, in history
        /// order.
        /// </summary>
        public void RuntimeChanged(IRuntimeTransaction transaction)
        {
            ArgumentChecker.ThrowIfNullFast(transaction);

            transaction.Context.Changes.History.OfType<RuntimeChangeProperty>().ForEach(s => s.Node.PropertyBag.RaiseChanged(s.PropertyId));
        }

        /// <summary>
        /// Restores OldValue on undo and NewValue on redo. Changes where both values are null, and
        /// initialization changes, are skipped.
        /// </summary>
        public void Undo(RuntimeChange change, bool undo, SearchContext context)
        {
            RuntimeChangeProperty changeProperty = (RuntimeChangeProperty)change;
            string property = changeProperty.PropertyId;

            if (changeProperty.OldValue != null || changeProperty.NewValue != null)
            {
                if (!changeProperty.Initialization)
                {
                    object val = undo ? changeProperty.OldValue : changeProperty.NewValue;

                    // Ids ending in "_" are enablement markers written by EnableProperty, whose
                    // values are bools. True means enabled, so the marker is removed; false stores
                    // the marker again.
                    if (property.EndsWith("_"))
                    {
                        var storage = changeProperty.Node.PropertyBag.InternalStorage;

                        if ((bool)val)
                        {
                            storage.Remove(property);
                        }
                        else
                        {
                            storage[property] = false;
                        }
                    }
                    else
                    {
                        // Other properties are restored by the definition's own setter.
                        var definition = GetPropertyDefinition(property, changeProperty.Node);

                        definition.Setter.Undo(changeProperty, val, undo, definition);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null unless the id has a template definition, including templates generated by
        /// GetDescriptor. The descriptor is built fresh, without group or view.
        /// </summary>
        public PropertyDescriptor GetPropertyDescriptor(Node node, string propertyId)
        {
            var dec = GetPropertyDecriptorDefinition(propertyId);

            if (dec == null)
            {
                return null;
            }

            return new PropertyDescriptor(node, dec, false, _runtime, new DisplayNameProvider(_localizationService, _languageService, propertyId), _logger);
        }

        public object GetPropertyValue(Node node, string propertyId)
        {
            var definition = GetPropertyDefinition(propertyId, node);

            return definition.Getter.GetValue(node, definition);
        }

        public bool PropertyEquals(Node node, string propertyId, object val)
        {
            var definition = GetPropertyDefinition(propertyId, node);

            return DefaultPropertySetter.PropertyValuesEquals(definition.Getter.GetValue(node, definition), val);
        }

        /// <summary>
        /// A definition without a setter is read-only, so writing it throws
        /// InvalidOperationException.
        /// </summary>
        public void SetPropertyValue(Node node, string propertyId, object newValue)
        {
            var definition = GetPropertyDefinition(propertyId, node);
            var setter = definition.Setter;

            if (setter == null)
            {
                throw new InvalidOperationException();
            }

            setter.SetValue(node, definition, newValue);
        }

        /// <summary>
        /// A property is enabled when no "&lt;id&gt;_" marker exists. For example, disabling
        /// "Color" stores "Color_" = false and enabling removes it. A change is recorded in the
        /// current transaction only when the state actually flips, with the old and new states as
        /// values so Undo can reverse it.
        /// </summary>
        public void EnableProperty(Node node, string property, bool enable)
        {
            ArgumentChecker.ThrowIfNullFast(node);

            var dictionary = node.PropertyBag.InternalStorage;
            string key = property + "_";
            bool oldVal = !dictionary.ContainsKey(key);

            if (oldVal != enable)
            {
                if (enable)
                {
                    dictionary.Remove(key);
                }
                else
                {
                    dictionary[key] = false;
                }

                _changeController.PropertyChanged(new RuntimeChangeProperty(node, key, oldVal, enable, false), _runtime.CurrentTransaction.Context);
            }
        }

        public bool IsPropertyEnabled(Node node, string property)
        {
            ArgumentChecker.ThrowIfNullFast(node);

            string key = property + "_";

            return !node.PropertyBag.InternalStorage.ContainsKey(key);
        }

        /// <summary>
        /// Nodes are equal only when they share ProductInfo. Then every persisted property of node2
        /// is checked. When both nodes have it enabled, Persistency.Equal decides. When only one
        /// has it enabled, the nodes differ. When both have it disabled, the property is ignored.
        /// </summary>
        public bool IsEqual(Node node1, Node node2)
        {
            ArgumentChecker.ThrowIfNullFast(node1);
            ArgumentChecker.ThrowIfNullFast(node2);

            if (node1.ProductInfo == node2.ProductInfo)
            {
                var list = GetProperties(node2).Where(s => s.Persistency != null);

                foreach (var def in list)
                {
                    if (node1.PropertyBag.IsPropertyEnabled(def.PropertyId) && node2.PropertyBag.IsPropertyEnabled(def.PropertyId))
                    {
                        if (!def.Persistency.Equal(node1, node2, def))
                        {
                            return false;
                        }
                    }
                    else if (node1.PropertyBag.IsPropertyEnabled(def.PropertyId) != node2.PropertyBag.IsPropertyEnabled(def.PropertyId))
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Only scoped nodes are initialized. Each property with an initializer runs it once.
        /// </summary>
        public void InitializeProperties(Node node, bool loading, SearchContext context)
        {
            if (_helper.IsScoped(node))
            {
                var list = GetProperties(node).Where(s => s.Initializer != null);

                foreach (var def in list)
                {
                    def.Initializer.Initialize(node, def, loading, context);
                }
            }
        }

        /// <summary>
        /// Candidates are the target's properties plus properties attached through the source's
        /// children that the target lacks, limited to persisted ones. The override property is set
        /// from the override value even if the source lacks it. Every other candidate is copied
        /// only when the source also has it.
        /// </summary>
        public void CopyProperties(Node target, Node source, Tuple<string, object> overrideProperty, SearchContext context)
        {
            var targetProperties = GetProperties(target);
            var all = targetProperties.Concat(GetAttachedProperties(source, targetProperties.ToDictionary(s => s.PropertyId, s => s))).Where(s => s.Persistency != null);
            var sourceProperties = GetProperties(source).ToDictionary(s => s.PropertyId);

            all.ForEach(s =>
            {
                if (overrideProperty != null && s.PropertyId == overrideProperty.Item1)
                {
                    s.Setter.SetValue(target, s, overrideProperty.Item2);

                    return;
                }

                if (sourceProperties.ContainsKey(s.PropertyId))
                {
                    s.Persistency.CopyTo(source, target, s);
                }
            });
        }

        /// <summary>
        /// Combines the product's cached definitions with those attached through child nodes,
        /// skipping ids the product already defines.
        /// </summary>
        public IEnumerable<PropertyDefinition> GetProperties(Node node)
        {
            ArgumentChecker.ThrowIfNullFast(node);

            var nodeDefs = _byProductsCache[node.ProductInfo.Id].Definitions;

            return nodeDefs.Values.Concat(GetAttachedProperties(node, nodeDefs));
        }

        /// <summary>
        /// Distinct relies on PropertyDefinition equality. ToList snapshots the children's
        /// definitions when this is called, while the final filter still runs lazily.
        /// </summary>
        private IEnumerable<PropertyDefinition> GetAttachedProperties(Node node, Dictionary<string, PropertyDefinition> nodeDefinitions)
        {
            return GetAttachedPropertyChildren(node)
                .SelectMany(s => _byProductsCache[s.ProductInfo.Id].Descriptors)
                .Select(s => s.Definition)
                .Distinct()
                .ToList()
                .Where(s => !nodeDefinitions.ContainsKey(s.PropertyId));
        }

        /// <summary>
        /// Attached children are the nodes on tree connections that are neither down-direction nor
        /// scoped interfaces.
        /// </summary>
        private IEnumerable<Node> GetAttachedPropertyChildren(Node node)
        {
            return node.Connections.Values.Where(s => !s.InterfaceInfo.IsDownDirection && s.InterfaceInfo.IsTree && !_helper.IsScoped(s.InterfaceInfo)).SelectMany(s => s.Nodes);
        }

        private PropertyDecriptorDefinition GetPropertyDecriptorDefinition(string propertyId)
        {
            PropertyTemplateDefinition def;

            if (_templateHash.TryGetValue(propertyId, out def))
            {
                // _hash[propertyId] throws KeyNotFoundException when a template exists but no
                // definition does.
                var descriptor = new PropertyDecriptorDefinition
                {
                    Definition = _hash[propertyId],
                    TemplateDefinition = _templateHash[propertyId]
                };

                return descriptor;
            }

            return null;
        }

        /// <summary>
        /// Order of the result: taxonomy properties, then the product's own descriptors, then
        /// descriptors of attached children. Duplicates are removed by property id only among the
        /// attached ones, and the first occurrence wins.
        /// </summary>
        private List<PropertyDecriptorDefinition> HarvestProperties(Node node, InterfaceInfo[] interfacesToChild, bool selector)
        {
            var list = _taxonomyPropertyService.GetProperties(node, selector, interfacesToChild).ToList();
            var nodeDefinitions = _byProductsCache[node.ProductInfo.Id];

            list.AddRange(nodeDefinitions.Descriptors);

            var attachedChildren = GetAttachedPropertyChildren(node);
            var propertiesToAdd = attachedChildren.SelectMany(s => _byProductsCache[s.ProductInfo.Id].Descriptors);
            var added = new List<string>();

            foreach (PropertyDecriptorDefinition def in propertiesToAdd)
            {
                if (!added.Contains(def.Definition.PropertyId))
                {
                    added.Add(def.Definition.PropertyId);
                    list.Add(def);
                }
            }

            return list;
        }

        private void BuildCache()
        {
            // Starts with room for 1024 products.
            _byProductsCache = new Dictionary<int, PropertyProductCacheItem>(1024);

            foreach (var productInfo in _helper.AllProducts)
            {
                string val;

                var cache = new PropertyProductCacheItem();

                // Every product gets an entry, even without a "Properties" attribute, so later
                // cache lookups for known products succeed.
                _byProductsCache[productInfo.Id] = cache;

                if (productInfo.Attributes.TryGet(_propertiesId, out val))
                {
                    var list = ParseList(val).Select(s => GetDescriptor(s.Item1, s.Item2, s.Item3, s.Item4)).ToList();

                    // Products with a down interface whose model is named "Redundant" also get the
                    // "NeedsRedundancy" definition. It goes into Definitions only, not
                    // Descriptors, and only when the product has a "Properties" attribute.
                    if (productInfo.DownInterfaces.Any(i => i.Model.Name == "Redundant"))
                    {
                        var redundantDefinition = GetDescriptor("NeedsRedundancy", null, null, 0);

                        cache.Definitions[redundantDefinition.Definition.PropertyId] = redundantDefinition.Definition;
                    }

                    cache.Descriptors.AddRange(list);
                    // If an id is listed twice, its later descriptor overwrites the definition
                    // entry, but both descriptors stay in Descriptors.
                    list.ForEach(s => cache.Definitions[s.Definition.PropertyId] = s.Definition);
                }
            }

            // Definitions with a scope are added to every product that scope returns, unless that
            // product already defines the id. One descriptor is shared by all of those products.
            foreach (PropertyDefinition def in _hash.Values)
            {
                if (def.Scope != null)
                {
                    var scope = def.Scope.GetScope(def);
                    var descriptor = GetDescriptor(def.PropertyId, null, null, 0);

                    scope.ForEach(s =>
                    {
                        var cache = _byProductsCache[s.Id];

                        if (!cache.Definitions.ContainsKey(def.PropertyId))
                        {
                            cache.Definitions[def.PropertyId] = def;

                            cache.Descriptors.Add(descriptor);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Builds and registers a descriptor. _hash[propertyId] throws KeyNotFoundException for an
        /// unknown id.
        /// </summary>
        private PropertyDecriptorDefinition GetDescriptor(string propertyId, string groupId, string view, int index)
        {
            var descriptor = new PropertyDecriptorDefinition { Definition = _hash[propertyId] };
            PropertyTemplateDefinition def;

            if (_templateHash.TryGetValue(propertyId, out def))
            {
                descriptor.TemplateDefinition = def;
            }
            else
            {
                // Ids without a template get a generated read-only projection template. It is
                // stored so that later lookups reuse it.
                descriptor.TemplateDefinition = new PropertyTemplateDefinition(propertyId).WithProjection("ProjectionReadOnlyProperty", 140);
                _templateHash[propertyId] = descriptor.TemplateDefinition;
            }

            if (groupId != null)
            {
                // The group class is the first entry of PropertyGroupClasses.Sequence that groupId
                // starts with; First throws InvalidOperationException if none matches. The display
                // name provider gets null when the id equals the class, and the id otherwise.
                string groupClass = PropertyGroupClasses.Sequence.First(groupId.StartsWith);

                var propertyGroup = new PropertyGroupInfo
                {
                    GroupClass = groupClass,
                    GroupId = groupId,
                    DisplayNameProvider = new DisplayNameProvider(_localizationService, _languageService, groupId == groupClass ? null : groupId),
                    IsExpandable = true,
                    Order = index
                };

                descriptor.GroupInfo = propertyGroup;
            }

            descriptor.View = view;

            _descriptorDefinitions[propertyId] = descriptor;

            return descriptor;
        }

        /// <summary>
        /// Splits on commas, trims each entry and drops empty ones. Each entry is "view/group/id",
        /// "group/id" or "id", and the index counts entries kept. For example, "A, G1/B, V/G2/C"
        /// yields (A, null, null, 0), (B, G1, null, 1) and (C, G2, V, 2). Entries with four or more
        /// parts use only their first part as the id.
        /// </summary>
        private IEnumerable<Tuple<string, string, string, int>> ParseList(string list)
        {
            var propIds = list.Split(',').Select(s => s.Trim()).Where(s => !string.IsNullOrEmpty(s));
            var counter = 0;

            foreach (var propId in propIds)
            {
                var split = propId.Split('/').ToList();
                string view;
                string groupId;
                string id;

                if (split.Count == 3)
                {
                    view = split[0];
                    groupId = split[1];
                    id = split[2];
                }
                else if (split.Count == 2)
                {
                    view = null;
                    groupId = split[0];
                    id = split[1];
                }
                else
                {
                    view = null;
                    groupId = null;
                    id = split[0];
                }

                yield return new Tuple<string, string, string, int>(id, groupId, view, counter++);
            }
        }
    }
}
