/*
 * Builds a bill of materials from the children of the runtime root by merging nodes with equal
 * grouping-key values into one BomEntry whose Count is the sum of their counts. BomService keeps a
 * key-to-value dictionary and an observable entry list in step. A full rebuild fills the
 * dictionary first and then adds its entries to the list in one range, while runtime transactions
 * are applied one change at a time and end with a check that the BOM totals match the root.
 * BomPropertyGroupDescription maps entries to cached group objects for the WPF default collection
 * view, and BomQuantityService picks a quantity provider per product. The two templates decide
 * which nodes pass, which columns exist and which export types are offered.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Ixdalin.ST.SystemsDesigner.Common.Model.Imp.TextResources;
using ILogger = Ixdalin.ST.SystemsDesigner.Foundation.ILogger;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp;

/// <summary>
/// Dictionary key made of the grouping values computed for one node. Callers drop null values
/// before building it, so keys can differ in length when a node lacks a grouping property.
/// </summary>
internal class BomKey
    {
        public object[] Keys { get; set; }

        /// <summary>
        /// Adds up the hashes of the non-null elements, and null elements add nothing. Because the
        /// sum ignores order, ["A","B"] and ["B","A"] hash alike even though Equals tells them
        /// apart by position.
        /// </summary>
        public override int GetHashCode()
        {
            var hashcode = 0;
            foreach (var obj in Keys)
            {
                if (obj != null)
                {
                    hashcode += obj.GetHashCode();
                }
            }

            return hashcode;
        }

        /// <summary>
        /// Compares the elements at the same positions using the static object.Equals, so null
        /// matches only null and boxed values compare by value. Any object that is not a BomKey is
        /// never equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var key = obj as BomKey;
            if (key != null)
            {
                for (var i = 0; i < Keys.Length; i++)
                {
                    if (i >= key.Keys.Length)
                    {
                        return false;
                    }

                    if (!Equals(Keys[i], key.Keys[i]))
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }
    }

/// <summary>
/// WPF group description for one grouping level. It turns each BomEntry into a shared BomGroupItem
/// chosen by the string that GetGroup computes.
/// </summary>
public class BomPropertyGroupDescription : PropertyGroupDescription
    {
        private readonly string _property1;
        private readonly string _property2;
        private readonly IProductNameHander _productNameHander;
        /// <summary>
        /// Maps a group name to its group object, so every entry with the same name lands in the
        /// same group instance. RebuildGroupings creates new descriptions, which starts each one
        /// with an empty cache.
        /// </summary>
        private readonly Dictionary<string, BomGroupItem> _cache;

        public BomPropertyGroupDescription(IProductNameHander productNameHander, string property1, string property2)
        {
            _cache = new Dictionary<string, BomGroupItem>();
            _property1 = property1;
            _property2 = property2;
            _productNameHander = productNameHander;
        }

        /// <summary>
        /// Returns a BomGroupItem object instead of a string, and null for items that are not
        /// BomEntry. The display name provider is built from the node of the first entry that
        /// produced the name.
        /// </summary>
        public override object GroupNameFromItem(object item, int level, CultureInfo culture)
        {
            if (item is BomEntry entry)
            {
                var groupName = GetGroup(entry.Node);
                if (_cache.ContainsKey(groupName))
                {
                    return _cache[groupName];
                }

                BomGroupItem groupItem = new BomGroupItem { DisplayNameProvider = new DisplayBomGroupNameProvider(this, entry.Node) };
                _cache.Add(groupName, groupItem);
                return groupItem;
            }

            return null;
        }

        /// <summary>
        /// Computes the group name for a node. "Category" delegates to the name handler. Otherwise
        /// the first property is read from the node's bag: a missing value gives "", and with no
        /// second property the value's text is used, localized when a language is given. If the
        /// value is a Node, its second property or brief name is used. Example with
        /// Level1/GivenName and no language: a subsystem named "Floor A" yields "Floor A" plus its
        /// DebugId, so two subsystems with the same name still form separate groups.
        /// </summary>
        public string GetGroup(Node node, string language = null)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            // True when the caller passed a language. This switches text to localized lookups and
            // leaves off the DebugId suffix that only separates groups internally.
            var noDefaultLanguage = language != null;

            // Grouping by Product Category
            if (_property1 == "Category")
            {
                return _productNameHander.GetCategoryName(node, language);
            }

            // Grouping by hidden levels
            var property1 = node.PropertyBag.GetProperty(_property1);
            // A node without the first property gets the empty group name, so all such entries
            // share one group.
            if (property1 == null)
            {
                return string.Empty;
            }

            if (_property2 == null)
            {
                // Without a language the raw value text is the group name. With one, that text is
                // used as the lookup key in the localization service.
                return !noDefaultLanguage ? property1.ToString() : node.RuntimeContext.LocalizationService.GetValue(language, property1.ToString());
            }

            // Grouping by local hidden level product with same subsystem
            if (property1 is Node subsystemNode)
            {
                var property2 = subsystemNode.PropertyBag.GetProperty(_property2);
                // A subsystem without the second property falls back to its brief name.
                if (property2 == null)
                {
                    // Grouping by local hidden level product with same subsystem without valid GroupPostion --> Show Subsystem only once
                    return _productNameHander.GetBriefName(subsystemNode, language) + (noDefaultLanguage ? string.Empty : subsystemNode.DebugId);
                }

                // Grouping by local hidden level product with same subsystem with valid GroupPostion --> Show Subsystem always
                return property2.ToString() + (noDefaultLanguage ? string.Empty : subsystemNode.DebugId);
            }

            // The first property is present but not a Node while a second property was requested.
            // Such entries all share the empty group name.
            return string.Empty;
        }
    }

/// <summary>
/// Picks the quantity provider for a product from a product attribute that names the provider type,
/// or the default provider when the attribute is absent. The result is cached per product id.
/// </summary>
internal class BomQuantityService : IBomQuantityService
    {
        private const string QuantityProviderNameAttributeNamed = "BomQuantityProviderName";
        private const string DefaultQuantityProvider = "DefaultBomQuantityProvider";
        private readonly IEnumerable<IBomQuantityProvider> _quantityProviders;
        private readonly int _quantityProviderAttributeId;
        /// <summary>
        /// Product id to chosen provider. It is never cleared, so the first lookup decides the
        /// provider for every later node of that product.
        /// </summary>
        private readonly Dictionary<int, IBomQuantityProvider> _cache = new Dictionary<int, IBomQuantityProvider>();

        public BomQuantityService(IEnumerable<IBomQuantityProvider> quantityProviders, IModelHelper modelHelper)
        {
            _quantityProviders = quantityProviders;
            // The attribute id is resolved once here and reused for every lookup.
            _quantityProviderAttributeId = modelHelper.GetAttributeId(QuantityProviderNameAttributeNamed);
        }

        public IBomQuantityProvider GetQuantityProvider(ProductInfo productInfo)
        {
            ArgumentChecker.ThrowIfNullFast(productInfo);

            if (_cache.ContainsKey(productInfo.Id))
            {
                return _cache[productInfo.Id];
            }

            string quantityProviderName;
            if (!productInfo.Attributes.TryGet(_quantityProviderAttributeId, out quantityProviderName))
            {
                quantityProviderName = DefaultQuantityProvider;
            }

            // Matches by type-name prefix, and the first provider in enumeration order wins. First
            // throws InvalidOperationException when no provider name starts with the requested
            // name.
            var result = _quantityProviders.First(s => s.GetType().Name.StartsWith(quantityProviderName));
            _cache.Add(productInfo.Id, result);
            return result;
        }
    }

/// <summary>
/// Keeps the BOM for the current runtime. _hash and _bom must hold the same entries, and the total
/// of the entry counts must equal the total count of the filtered root children, which
/// RuntimeChanged checks after each transaction.
/// </summary>
internal class BomService : LanguageDependentService, IBomService, IRuntimeCommitObserver
    {
        private const string LogFormatBom = "BOM - {0} set to {1}";
        private readonly IRuntime _runtime;
        private readonly IModelHelper _helper;
        private readonly IPortfolioService _portfolioService;
        /// <summary>
        /// Ordered grouping properties used to build each node's key. CTN is kept last because
        /// GroupingsChanged inserts before the last element. RebuildGroupings turns every element
        /// except the last into a view group level, so CTN only separates entries.
        /// </summary>
        private readonly List<PropertyDefinition> _activeGroupings;
        /// <summary>
        /// Set once view groupings have been built. Until then RuntimeChanged does not refresh the
        /// view after a name change.
        /// </summary>
        private bool _groupingsInitialized;
        private readonly IProductNameHander _productNameHander;
        private readonly ILocalizationService _localizationService;
        private readonly IBomQuantityService _bomQuantityService;
        private readonly ITenderTextService _tenderTextService;
        private readonly ISAPService _sapService;
        private readonly IAvailabilityStatusProvider _availabilityStatusProvider;
        private readonly ILogger _logger;
        private PropertyDefinition _ctnPropertyDefinition;
        private PropertyDefinition _categoryPropertyDefinition;
        private PropertyDefinition _displaysNotAllowedByNormProperty;
        private int _bomCategoryFromParentAttribute;
        /// <summary>
        /// Category plus CTN. It is used while a template without grouping support is active, and
        /// for TenderTextData.
        /// </summary>
        private List<PropertyDefinition> _defaultGrouping;
        private IBomTemplate _template;
        /// <summary>
        /// Holds the user's groupings while a template without grouping support is active. It is
        /// restored and set back to null when a grouping template is selected again.
        /// </summary>
        private List<PropertyDefinition> _cachedGrouping;
        /// <summary>
        /// Whether Category is among the active groupings. It is passed to each new entry's display
        /// name provider.
        /// </summary>
        private bool _categorySelected = true;
        private readonly ObservableRangeCollection<BomEntry> _bom = new ObservableRangeCollection<BomEntry>();
        /// <summary>
        /// BomKey to the entry and the set of nodes merged into it. Nodes.Add reports whether a
        /// node was new, which keeps a node from being counted twice.
        /// </summary>
        private readonly Dictionary<BomKey, BomValue> _hash = new Dictionary<BomKey, BomValue>();
        private int _skipTenderTextAttributeId;
        /// <summary>
        /// Category strings for nodes whose product carries the BomCategoryFromParent attribute. It
        /// is cleared by Rebuild, and RemoveNode drops the entry for its node.
        /// </summary>
        private Dictionary<Node, string> _categoryCache = new Dictionary<Node, string>();

        public BomService(IRuntime runtime, IModelHelper helper, IPropertyService propertyService, IRuntimeChangeController runtimeChangeController, IPortfolioService portfolioService, IProductNameHander productNameHander, ILanguageService languageService, ILocalizationService localizationService, IBomQuantityService bomQuantityService, ITenderTextService tenderTextService, IEnumerable<Lazy<IBomTemplate, OrderedMetadata>> bomTemplates, ISAPService sapService, IAvailabilityStatusProvider availabilityStatusProvider, ILogger logger, IEnumerable<Lazy<IAvailabilityFilterRule>> availabilityFilterRules) : base(languageService)
        {
            ArgumentChecker.ThrowIfNull<IRuntimeChangeController>(() => runtimeChangeController);
            this._runtime = runtime;
            this._helper = helper;
            this._portfolioService = portfolioService;
            this._productNameHander = productNameHander;
            this._localizationService = localizationService;
            this._bomQuantityService = bomQuantityService;
            this._tenderTextService = tenderTextService;
            this._sapService = sapService;
            this._availabilityStatusProvider = availabilityStatusProvider;
            this._logger = logger;
            // The template with the lowest Order metadata becomes current. First throws if no
            // template is supplied.
            this._template = bomTemplates.OrderBy(l => l.Metadata.Order).Select(l => l.Value).First();
            _skipTenderTextAttributeId = helper.GetAttributeId("SkipTenderText");
            _categoryPropertyDefinition = propertyService.GetPropertyDefinition("Category",null);
            _ctnPropertyDefinition = propertyService.GetPropertyDefinition("CTN", null);
            _displaysNotAllowedByNormProperty = propertyService.GetPropertyDefinition("DisplaysTextNotAllowedByNorm", null);
            _bomCategoryFromParentAttribute = helper.GetAttributeId("BomCategoryFromParent");
            var level1 = propertyService.GetPropertyDefinition("Level1", null);
            var level2 = propertyService.GetPropertyDefinition("Level2", null);
            // The selectable groupings are Category, Level1 and Level2, and the flag marks the
            // Category one.
            Groupings = new[] { _categoryPropertyDefinition, level1, level2 }.Select(s => new BomGrouping(this, s, s == _categoryPropertyDefinition)).ToArray();
            _activeGroupings = new List<PropertyDefinition> { _categoryPropertyDefinition, _ctnPropertyDefinition };

            // Reading Value creates each rule. Any filter change then triggers a full rebuild, and
            // rules whose value is null are skipped.
            foreach (Lazy<IAvailabilityFilterRule> rule in availabilityFilterRules)
            {
                if (rule.Value != null)
                {
                    rule.Value.FilterChanged += OnFilterChanged;
                }
            }

            _defaultGrouping = new List<PropertyDefinition>(){_categoryPropertyDefinition, _ctnPropertyDefinition}; 
        }

        public ITenderTextService TenderTextService => this._tenderTextService;

        public IEnumerable<KeyValuePair<string, string>> SupportedLanguages { get => this._languageService.SupportedLanguages; }

        public KeyValuePair<string, string> SelectedLanguage
        {
            get => this._languageService.CurrentLanguage;
            // Logs and switches only when the key differs, so setting the current language again
            // does nothing.
            set
            {
                if (this._languageService.CurrentLanguage.Key != value.Key)
                {
                    // The log text is formatted only if the logger reads the Lazy value.
                    Lazy<string> evaluatedLogEntry = new Lazy<string>(() => string.Format(LogFormatBom, "Language", value.Value));
                    this._logger.UserAction(evaluatedLogEntry);
                    this._languageService.CurrentLanguage = value;
                }
            }
        }

        public IBomTemplate CurrentTemplate
        {
            get => _template;
            // Logs only a real change but always rebuilds. A template without grouping support
            // saves the current groupings and forces the default, which regroups the view.
            // Returning to a grouping template restores the saved list. Switching between two
            // grouping templates rebuilds entries without touching the view descriptions.
            set
            {
                ArgumentChecker.ThrowIfNullFast(value);
                if (value != _template)
                {
                    Lazy<string> evaluatedLogEntry = new Lazy<string>(() => string.Format(LogFormatBom, "Template", value.Id));
                    this._logger.UserAction(evaluatedLogEntry);
                }

                _template = value;
                bool regrouping = false;
                if (!_template.SupportsGrouping)
                {
                    _cachedGrouping = new List<PropertyDefinition>(_activeGroupings);
                    _activeGroupings.Clear();
                    _activeGroupings.AddRange(_defaultGrouping);
                    _categorySelected = _activeGroupings.Any(s => s.PropertyId == "Category");
                    regrouping = true;
                }
                else if (_cachedGrouping != null)
                {
                    _activeGroupings.Clear();
                    _activeGroupings.AddRange(_cachedGrouping);
                    _cachedGrouping = null;
                    regrouping = true;
                }

                Rebuild(regrouping);
            }
        }

        public ObservableCollection<BomEntry> Bom => _bom;

        /// <summary>
        /// Every read rebuilds the group and sort descriptions before returning the default view of
        /// Bom.
        /// </summary>
        public System.ComponentModel.ICollectionView BomView
        {
            get
            {
                RebuildGroupings();
                return CollectionViewSource.GetDefaultView(Bom);
            }
        }

        public IEnumerable<PropertyDefinition> ActiveGroupings => _activeGroupings;

        public BomGrouping[] Groupings { get; set; }

        /// <summary>
        /// Builds a separate grouping by category and CTN without changing _hash or _bom, then
        /// groups the entries by category name in the selected language. GetKey still reads _hash
        /// for availability, so the CTN keys depend on the live BOM.
        /// </summary>
        public Dictionary<string, List<BomEntry>> TenderTextData
        {
            get
            {
                var grouppedData = new Dictionary<BomKey, BomValue>();
                var children = _helper.GetChildren(_runtime.Root).ToList();
                var sorting = new List<string> { "BOMSortingOrder", "CTN" };
                children.Sort(
                    delegate (Node n1, Node n2)
                    {
                        var result = 0;
                        // Stops at the first property that differs. Example: two nodes with
                        // BOMSortingOrder 3 are ordered by CTN.
                        for (var i = 0; i < sorting.Count && result == 0; i++)
                        {
                            var y1 = n1.PropertyBag.GetProperty<IComparable>(sorting[i]);
                            var y2 = n2.PropertyBag.GetProperty<IComparable>(sorting[i]);
                            result = y1.CompareTo(y2);
                        }

                        return result;
                    });
                children.ForEach(item =>
                {
                    // isRange is true so these entries stay out of _bom, and the current
                    // template's filter still applies.
                    AddNode(item, item.Count, grouppedData, _defaultGrouping, true);
                });

                var tenderTextdata = grouppedData
                    .Select(p => new { Category = _productNameHander.GetCategoryName(p.Value.BomEntry.Node, SelectedLanguage.Key), Entry = p.Value.BomEntry })
                    .GroupBy(a => a.Category, a => a.Entry)
                    .ToDictionary(g => g.Key, g => g.Select(e => e).ToList());
                return tenderTextdata;
            }
        }

        public ISAPService SAPService => _sapService;

        /// <summary>
        /// Replays the transaction history. Under undo, add is false, so each recorded add or
        /// connect is treated as its reverse. Example: undoing an added node gives nodeChange.Add
        /// true, which differs from add false, so the node is removed. Nodes that are not allowed
        /// by norm or are unavailable force a full rebuild instead.
        /// </summary>
        public void RuntimeChanged(IRuntimeTransaction transaction)
        {
            ArgumentChecker.ThrowIfNullFast(transaction);
            var changes = transaction.Context.Changes;
            var refresh = false;
            var add = !changes.Undo;
            foreach (var change in changes.History)
            {
                var nodeChange = change as RuntimeChangeNode;
                if (nodeChange != null)
                {
                    if (DisplaysNotAllowedByNorm(nodeChange.Node) || IsUnavailable(nodeChange.Node))
                    {
                        Rebuild();
                    }
                    else if (nodeChange.Add == add)
                    {
                        AddNode(nodeChange.Node, nodeChange.NodeCount);
                    }
                    else
                    {
                        RemoveNode(nodeChange.Node, nodeChange.NodeCount);
                    }
                }
                else
                {
                    var connectionChange = change as RuntimeChangeConnection;
                    if (connectionChange != null)
                    {
                        // Only kit interfaces matter here. Connecting removes the node's count
                        // from the BOM and disconnecting adds it back, in reverse under undo.
                        if (connectionChange.Interface.Behavior is KitInterfaceBehavior)
                        {
                            if (connectionChange.Connect == add)
                            {
                                RemoveNode(connectionChange.Node, connectionChange.NodeCount);
                            }
                            else
                            {
                                AddNode(connectionChange.Node, connectionChange.NodeCount);
                            }
                        }
                    }
                    else
                    {
                        var propertyChange = change as RuntimeChangeProperty;
                        if (propertyChange != null)
                        {
                            // Under undo, old and new are swapped so the count delta is reversed.
                            // Example: Count 2→5 adds 3, and its undo subtracts 3.
                            var oldValue = add ? propertyChange.OldValue : propertyChange.NewValue;
                            var newValue = add ? propertyChange.NewValue : propertyChange.OldValue;
                            if (propertyChange.PropertyId == _displaysNotAllowedByNormProperty.PropertyId)
                            {
                                Rebuild();
                            }

                            if (propertyChange.PropertyId == "Count")
                            {
                                ChangeQuantity(propertyChange.Node, (int)oldValue, (int)newValue);
                            }

                            // A renamed rooted node can change group names, so a single view
                            // refresh is requested after the loop.
                            if (propertyChange.PropertyId == "GivenName" && propertyChange.Node.IsRooted)
                            {
                                refresh = true;
                            }
                        }
                    }
                }
            }

            if (refresh && _groupingsInitialized)
            {
                RefreshBomView();
            }

            // Consistency check. Example: filtered root children with counts 2 and 3 total 5, so
            // the BOM entries must also total 5, or an InvalidOperationException is thrown.
            var countRoot = _helper.GetChildren(_runtime.Root).Where(_template.Filter).ToList().Sum(s => s.Count);
            var countBom = _bom.Sum(s => s.Count);
            if (countRoot != countBom)
            {
                throw new InvalidOperationException("Bom inconsistent");
            }
        }

        /// <summary>
        /// Inserts a selected grouping before the last element so CTN stays last, and removes a
        /// deselected one. Removing a definition that is absent changes nothing.
        /// </summary>
        public void GroupingsChanged(BomGrouping grouping, bool rebuildGroupings)
        {
            ArgumentChecker.ThrowIfNull(() => grouping);
            Lazy<string> evaluatedLogEntry = new Lazy<string>(() => string.Format(LogFormatBom, grouping.PropertyDefinition.PropertyId + " Grouping", grouping.IsSelected));
            this._logger.UserAction(evaluatedLogEntry);
            if (grouping.IsSelected)
            {
                _activeGroupings.Insert(_activeGroupings.Count - 1, grouping.PropertyDefinition);
            }
            else
            {
                _activeGroupings.Remove(grouping.PropertyDefinition);
            }

            _categorySelected = _activeGroupings.Any(s => s.PropertyId == "Category");
            Rebuild(rebuildGroupings);
        }

        /// <summary>
        /// Clears the entries, the dictionary and the category cache, then adds every root child
        /// with isRange true so entries go to _hash only. All entries are then added to _bom in one
        /// AddRange, in _hash enumeration order. With no root the BOM stays empty.
        /// </summary>
        public void Rebuild()
        {
            _bom.Clear();
            _hash.Clear();
            _categoryCache.Clear();
            if (_runtime.Root != null)
            {
                _helper.GetChildren(_runtime.Root).ForEach(s => AddNode(s, s.Count, true));
                _bom.AddRange(_hash.Values.Select(a => a.BomEntry));
            }
        }

        protected override void OnLanguageChanged(object sender, EventArgs e)
        {
            Rebuild();
        }

        /// <summary>
        /// Strips the view's sort and group descriptions before the entries are replaced and
        /// rebuilds them afterwards, but only when regrouping was requested.
        /// </summary>
        private void Rebuild(bool rebuildGroupings)
        {
            if (rebuildGroupings)
            {
                var viewSource = CollectionViewSource.GetDefaultView(Bom);
                viewSource.SortDescriptions.Clear();
                viewSource.GroupDescriptions.Clear();
            }

            Rebuild();

            if (rebuildGroupings)
            {
                RebuildGroupings();
            }
        }

        /// <summary>
        /// Creates one group description for each active grouping except the last. Level1 and
        /// Level2 use GivenName as their second property and sort by the level node's
        /// GroupPosition. Example: [Category, Level1, CTN] groups by Category, then Level1, and
        /// sorts by Level1 GroupPosition, then BOMSortingOrder, then CTN.
        /// </summary>
        private void RebuildGroupings()
        {
            //Clear group rule and sorting rule inside collectionViewSource
            var viewSource = CollectionViewSource.GetDefaultView(Bom);
            if (viewSource != null)
            {
                viewSource.GroupDescriptions.Clear();
                viewSource.SortDescriptions.Clear();

                for (var i = 0; i < _activeGroupings.Count - 1; i++)
                {
                    string propertyID = _activeGroupings[i].PropertyId;
                    string property2 = null;
                    if (_activeGroupings[i].PropertyId == "Level1" || _activeGroupings[i].PropertyId == "Level2")
                    {
                        property2 = "GivenName";
                        // Level sorts are added before the fixed ones, so they take precedence in
                        // the view.
                        viewSource.SortDescriptions.Add(new SortDescription(@"Node.PropertyBag." + _activeGroupings[i].PropertyId + @".PropertyBag.GroupPosition", ListSortDirection.Ascending));
                    }
                    BomPropertyGroupDescription bomPropertyGroupDescription = new BomPropertyGroupDescription(_productNameHander, propertyID, property2);

                    viewSource.GroupDescriptions.Add(bomPropertyGroupDescription);
                }

                viewSource.SortDescriptions.Add(new SortDescription(@"Node.PropertyBag.BOMSortingOrder", ListSortDirection.Ascending));
                viewSource.SortDescriptions.Add(new SortDescription(@"Node.PropertyBag.CTN", ListSortDirection.Ascending));
            }

            // Set even when no view exists.
            _groupingsInitialized = true;
        }

        /// <summary>
        /// Recomputes the key from the node's current values, so the lookup finds nothing if those
        /// values changed since the node was added. The last node leaving removes the entry, and
        /// otherwise its count is reduced.
        /// </summary>
        private void RemoveNode(Node node, int count)
        {
            //get grouping fields
            var keys = new BomKey
            {
                Keys = _activeGroupings
                    .Select(s => GetKey(node, s))
                    .Where(key => key != null)
                    .ToArray()
            };
            BomValue value;
            if (_hash.TryGetValue(keys, out value))
            {
                if (value.Nodes.Remove(node))
                {
                    if (value.Nodes.Count == 0)
                    {
                        _bom.Remove(value.BomEntry);
                        _hash.Remove(keys);
                    }
                    else
                    {
                        value.BomEntry.Count -= count;
                    }

                }

                _categoryCache.Remove(node);
            }
        }

        /// <summary>
        /// Applies a count delta to the node's entry. Nodes rejected by the template and keys with
        /// no entry are ignored.
        /// </summary>
        private void ChangeQuantity(Node node, int oldValue, int newValue)
        {
            if (_template.Filter(node) == false)
            {
                return;
            }

            var keys = new BomKey
            {
                Keys = _activeGroupings
                    .Select(s => GetKey(node, s))
                    .Where(key => key != null)
                    .ToArray()
            };
            BomValue value;
            if (_hash.TryGetValue(keys, out value))
            {
                value.BomEntry.Count += newValue - oldValue;
            }
        }

        private void AddNode(Node node, int count, bool isRange = false)
        {
            AddNode(node, count, _hash, _activeGroupings, isRange);
        }

        /// <summary>
        /// Skips nodes the template rejects and builds the key from the given groupings. An
        /// existing entry gains the node once, with its count. A new entry captures availability,
        /// status and the quantity provider at creation time. Only when isRange is false is the new
        /// entry added to _bom, which leaves range callers to add entries themselves.
        /// </summary>
        private void AddNode(Node node, int count, Dictionary<BomKey, BomValue> collection, List<PropertyDefinition> groupings, bool isRange = false)
        {
            if (_template.Filter(node) == false)
            {
                return;
            }

            var keys = new BomKey
            {
                Keys = groupings
                    .Select(s => GetKey(node, s))
                    .Where(key => key != null)
                    .ToArray()
            };

            BomValue value;
            if (collection.TryGetValue(keys, out value))
            {
                if (value.Nodes.Add(node))
                {
                    value.BomEntry.Count += count;
                    value.BomEntry.Node = node; // the last node replaces any previous one
                }
            }
            else
            {
                value = new BomValue
                {
                    BomEntry = new BomEntry
                    {
                        Node = node,
                        DisplayNameProvider = CreateDisplayNameProvider(node, _categorySelected, _portfolioService),
                        IsAvailable = _portfolioService.IsAvailable(node, node.ProductInfo),
                        AvailabilityStatus = _availabilityStatusProvider.GetAvailabilityStatus(node),
                        Count = count,
                        BomQuantityProvider = _bomQuantityService.GetQuantityProvider(node.ProductInfo)
                    }
                };
                collection.Add(keys, value);
                value.Nodes.Add(node);
                if (!isRange)
                {
                    _bom.Add(value.BomEntry);
                    // With the tender template, identified by its display name, the view is
                    // refreshed after each single addition.
                    if(_template.DisplayName == Resources.TenderTextTemplateName)
                    {
                        RefreshBomView();
                    }
                }
            }
        }

        /// <summary>
        /// Returns one key element. For CTN, controllers without a CTN use the model name.
        /// Otherwise suffixes keep unavailable and redundant nodes apart from available ones with
        /// the same CTN. Example: CTN "X" that is unavailable and redundant becomes "X", the
        /// not-available prefix, then "Redundant".
        /// </summary>
        private object GetKey(Node node, PropertyDefinition s)
        {
            //Cache attributes to make it faster.
            if (s == _ctnPropertyDefinition)
            {
                if (node.ProductInfo.Model.Type == ProductTypes.Controller && string.IsNullOrEmpty(node.ProductInfo.Ctn))
                {
                    return node.ProductInfo.Model.Name;
                }

                var key = s.Getter.GetValue(node, s).ToString();
                // Scans every entry for one already holding the node, so a node stored in an
                // unavailable entry keeps the unavailable key and can still be found by
                // RemoveNode.
                var other = _hash.Values.FirstOrDefault(h => h.Nodes.Contains(node));
                if ((other != null && other.BomEntry.IsAvailable == false) || _portfolioService.IsAvailable(node, node.ProductInfo) == false)
                {
                    key = string.Join(" ", key, Resources.BomNotAvailablePrefix);
                }

                if (node.RuntimeContext.Helper.IsRedundant(node))
                {
                    key = string.Join(" ", key, "Redundant");
                }

                return key;
            }

            // Category taken from the parent is cached per node, so later keys reuse the first
            // value until Rebuild or RemoveNode clears it.
            if (s == _categoryPropertyDefinition && node.ProductInfo.Attributes.ContainsInt(_bomCategoryFromParentAttribute))
            {
                if (_categoryCache.TryGetValue(node, out string category))
                {
                    return category;
                }

                category = (string)s.Getter.GetValue(node, s);
                _categoryCache[node] = string.Intern(category);
                return category;
            }

            // Other groupings use the raw value, and a null here is dropped by the callers, which
            // shortens the key.
            return s.Getter.GetValue(node, s);
        }

        /// <summary>
        /// Creates the display name provider while keeping all information (node, category selection, ecc) to
        /// present the right tooltip. 
        /// </summary>
        /// <param name="node">Node to create the display name provider from.</param>
        /// <param name="categorySelected">If set to true, the node is viewed as a BomEntry.</param>
        /// <param name="portfolioService"></param>
        /// <returns>Returns an instance that implements the IDisplayNameProvider.</returns>
        private IDisplayNameProvider CreateDisplayNameProvider(Node node, bool categorySelected, IPortfolioService portfolioService)
        {
            return new DisplayBomEntryNameProvider(_localizationService, 
                _languageService, 
                _productNameHander, 
                node,
                categorySelected,
                portfolioService,
                _availabilityStatusProvider,
                SelectedLanguage.Key);
        }

        /// <summary>
        /// Does nothing when no default view exists.
        /// </summary>
        private void RefreshBomView()
        {
            CollectionViewSource.GetDefaultView(Bom)?.Refresh();
        }

        private void OnFilterChanged(object sender, UnavailableProductsChangedEventArgs e)
        {
            this.Rebuild();
        }

        /// <summary>
        /// Reads the node's boolean norm property, which RuntimeChanged uses as a rebuild trigger.
        /// </summary>
        private bool DisplaysNotAllowedByNorm(Node node)
        {
            return node.PropertyBag.GetProperty<bool>(this._displaysNotAllowedByNormProperty.PropertyId);
        }

        /// <summary>
        /// A node counts as unavailable when any key element's text contains the not-available
        /// prefix that GetKey appends to the CTN key.
        /// </summary>
        private bool IsUnavailable(Node node)
        {
            var keys = new BomKey
            {
                Keys = _activeGroupings
                    .Select(s => GetKey(node, s))
                    .Where(key => key != null)
                    .ToArray()
            };
            return keys.Keys.Any(k => k.ToString().Contains(Resources.BomNotAvailablePrefix));
        }
    }

/// <summary>
/// Standard template with CTN, description and quantity columns, exportable to Excel and CSV.
/// Filtering is left to the base class.
/// </summary>
internal class BomTemplate : BaseBomTemplate
    {
        public override string DisplayName => TextResources.Resources.BomTemplateName;

        public override string Id => "BomTemplateName";

        public override BomExportType[] ExportTypes => new BomExportType[]
            {BomExportType.Excel, BomExportType.CSV};

        protected override string[] SupportedColumns { get; } = new string[]
        {
            "CTN", "ProductDescription","Quantity"
        };
    }

/// <summary>
/// Template without the CTN column, exportable to Excel only. It also drops nodes marked to be
/// skipped by the SkipTenderText attribute.
/// </summary>
internal class BomTenderTemplate : BaseBomTemplate
    {
        private readonly int _skipTenderTextAttributeId;

        protected override string[] SupportedColumns { get; } = new[] {"ProductDescription", "Quantity"};
            
        public BomTenderTemplate(IModelHelper helper)
        {
            ArgumentChecker.ThrowIfNullFast(helper);
            this._skipTenderTextAttributeId = helper.GetAttributeId("SkipTenderText");
        }

        public override string DisplayName => TextResources.Resources.BomTenderTemplateName;

        public override string Id => "BomTenderTemplateName";

        public override BomExportType[] ExportTypes => new BomExportType[]
            {BomExportType.Excel};

        public override bool Filter(Node node)
        {
            return base.Filter(node) && SkipFromTenderText(node) == false;
        }

        /// <summary>
        /// No attribute means the node is kept, and 1 means it is skipped. For -1, the scoped
        /// parent or self decides: the node is skipped unless that node's value is exactly 0, and
        /// kept when that node is null. Any other value keeps the node. Example: -1 with a parent
        /// value of 0 is kept, while a parent without the attribute causes a skip.
        /// </summary>
        private bool SkipFromTenderText(Node node)
        {
            bool isSkipped = false;
            if (node.ProductInfo.Attributes.TryGet(this._skipTenderTextAttributeId, out int value))
            {
                if (value == 1)
                {
                    isSkipped = true;
                }

                if (value == -1)
                {
                    //account parentOrSelf in case it is direct kit member
                    var parentOrSelf = node.RuntimeContext.Helper.GetScopedParentOrSelf(node);
                    if (parentOrSelf != null)
                    {
                        isSkipped = !parentOrSelf.ProductInfo.Attributes.TryGet(this._skipTenderTextAttributeId, out int parentValue) || parentValue != 0;
                    }
                }
            }

            return isSkipped;
        }
    }
