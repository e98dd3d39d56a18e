/*
 * Enforces a count limit on connections whose interface carries the dependent-property-limit
 * attribute, but only while the host node's properties hold allowed values. At construction every
 * product interface with that attribute is parsed into the shared
 * _propertiesForDependentPropertyLimitList, and the behavior subscribes to changes of each listed
 * property and of Count. Connecting, disconnecting and property changes all end in RefreshErrors,
 * which sums the children's Count values on each qualifying connection of the host and flags every
 * child past the interface multiplicity. Errors are registered and cleared under one ErrorId per
 * node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// The behavior for the "Properties for dependent property limit" interface.
    /// </summary>
    internal class DependentPropertyLimitInterfaceBehavior : IRuntimeInterfaceBehavior, IRuntimeInterfaceDisconnectingBehavior, IRuntimeChangePropertyObserver
    {
        private const string ErrorId = nameof(DependentPropertyLimitInterfaceBehavior);

        /// <summary>
        /// Property id subscribed to on its own; a change to it is treated as coming from a child
        /// rather than from the host.
        /// </summary>
        private const string CountPropertyId = "Count";

        private readonly IModelErrorRegister _modelErrorRegister;
        private readonly IRuntimeHelper _runtimeHelper;
        private readonly IModelHelper _modelHelper;
        private readonly IProductNameHander _productNameHander;
        private readonly ILocalizationService _localizationService;
        private readonly ILanguageService _languageService;

        private readonly int _propertiesForDependentPropertyLimitAttributeId;

        /// <summary>
        /// One entry per distinct pair of interface id and property name, filled only during
        /// construction and read by DependentPropertiesMatch.
        /// </summary>
        private List<PropertiesForDependentPropertyLimitStruct> _propertiesForDependentPropertyLimitList;

        /// <summary>
        /// Initializes a new instance of the <see cref="DependentPropertyLimitInterfaceBehavior"/> class.
        /// </summary>
        /// <param name="modelErrorRegister">The error register implementation.</param>
        /// <param name="runtimeHelper">Implementation of <see cref="IRuntimeHelper"/>.</param>
        /// <param name="runtimeChangeController">The change controller implementation.</param>
        /// <param name="modelHelper">The helper that provides model information.</param>
        /// <param name="productNameHander">The product name handler to get text for UI.</param>
        /// <param name="localizationService">The localization service.</param>
        /// <param name="languageService">The language service.</param>
        public DependentPropertyLimitInterfaceBehavior(IModelErrorRegister modelErrorRegister,
            IRuntimeHelper runtimeHelper,
            IRuntimeChangeController runtimeChangeController,
            IModelHelper modelHelper,
            IProductNameHander productNameHander,
            ILocalizationService localizationService,
            ILanguageService languageService)
        {
            ArgumentChecker.ThrowIfNullFast(runtimeChangeController);

            _modelErrorRegister = modelErrorRegister;
            _runtimeHelper = runtimeHelper;
            _modelHelper = modelHelper;
            _productNameHander = productNameHander;
            _localizationService = localizationService;
            _languageService = languageService;

            // The attribute id and the empty list must both exist before Subscribe runs, since it
            // reads the id and fills the list.
            _propertiesForDependentPropertyLimitAttributeId = _modelHelper.GetAttributeId(FireModelDefinitions.PropertiesForDependentPropertyLimitAttribute);

            _propertiesForDependentPropertyLimitList = new List<PropertiesForDependentPropertyLimitStruct>();

            Subscribe(modelHelper, runtimeChangeController);

            runtimeChangeController.SubscribePropertyChanged(CountPropertyId, this);
        }

        /// <inheritdoc />
        public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(node);

            // Unrooted nodes are skipped but still reported as satisfied.
            if (!node.IsRooted)
            {
                return true;
            }

            var parent = _runtimeHelper.FindAvailable(node, interfaceInfo, context, false);

            if (parent != null)
            {
                // Connects only when the host that was found already lists the node among its
                // model children, then recounts with the node included.
                if (_modelHelper.GetChildren(parent).Any(n => n == node))
                {
                    _runtimeHelper.Connect(node, interfaceInfo, parent, context, -1);
                    RefreshErrors(node, parent);
                }
            }

            return true;
        }

        /// <inheritdoc />
        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);

            // For a host property change, errors on all its children are cleared first, because
            // RefreshErrors only clears nodes on connections whose properties still match, and a
            // host that stopped matching would otherwise keep old errors.
            if (change.PropertyId != CountPropertyId)
            {
                UnRegisterErrorForChildren(change.Node);
            }

            GetConnectionsOfThisInterfaceWithNodes(change.Node).ForEach(con =>
            {
                // Only the first node on each connection of this behavior is used.
                var panel = con.Value.Nodes.FirstOrDefault();

                if (panel != null)
                {

                    // For a Count change, change.Node is the child and that first connected node
                    // is passed as its host; for any other property change.Node is itself the
                    // host.
                    if (change.PropertyId == CountPropertyId)
                    {
                        RefreshErrors(change.Node, panel);
                    }
                    else
                    {
                        RefreshErrors(panel, change.Node);
                    }
                }
            });
        }

        /// <inheritdoc />
        public void Disconnected(Node node, InterfaceInfo interfaceInfo, Node host)
        {
            // Recounts the host's remaining connections after the node is removed.
            RefreshErrors(node, host);
        }

        private void Subscribe(IModelHelper helper, IRuntimeChangeController change)
        {
            // Collects each distinct interface carrying the attribute across all products, then
            // parses its attribute value into entries.
            helper.AllProducts.Where(s => s.Interfaces.Values.Any(r => r.Attributes.ContainsString(_propertiesForDependentPropertyLimitAttributeId))).ToList().
                SelectMany(s => s.Interfaces.Values.Where(r => r.Attributes.ContainsString(_propertiesForDependentPropertyLimitAttributeId))).Distinct().ToList()
                .ForEach(GetDependentProperties);

            // Subscribes once per entry, so a property listed under several interfaces is
            // subscribed to once for each of them.
            _propertiesForDependentPropertyLimitList.ForEach(s =>
            {
                change.SubscribePropertyChanged(s.Property, this);
            });
        }

        private void GetDependentProperties(InterfaceInfo interfaceInfo)
        {
            char splitChar = ';';
            char splitChar2 = ':';
            string value;

            // Value format is name:values pairs separated by ';' with values separated by ','; for
            // example "Mode:A,B;Type:X" yields Mode with A,B and Type with X.
            if (interfaceInfo.Attributes.TryGet(_propertiesForDependentPropertyLimitAttributeId, out value) && !string.IsNullOrWhiteSpace(value))
            {
                foreach (var property in value.Split(splitChar).ToList())
                {
                    // Each segment is expected to hold a colon; text after a second colon is
                    // ignored.
                    var p = property.Split(splitChar2);
                    var propertyName = p[0];
                    var propertyValues = p[1];

                    // When the same property appears twice for one interface, only the first entry
                    // is kept.
                    if (!_propertiesForDependentPropertyLimitList.Any(
                        c => c.InterfaceId == interfaceInfo.Id
                        && c.Property == propertyName))
                    {
                        _propertiesForDependentPropertyLimitList.Add(new PropertiesForDependentPropertyLimitStruct
                        {
                            InterfaceId = interfaceInfo.Id,
                            Property = propertyName,
                            Value = propertyValues
                        });
                    }
                }
            }
        }

        private List<string> DependentPropertiesMatch(Node parent, KeyValuePair<int, Connection> con)
        {
            var listPropertiesMatch = new List<string>();
            // All-or-nothing match: with Mode A,B and Type X, a host with Mode=B and Type=X
            // returns both names, but Type=Y clears the list and returns it empty. An interface
            // with no entries also returns empty.
            foreach (var p in _propertiesForDependentPropertyLimitList.Where(c => c.InterfaceId == con.Key).ToList())
            {
                var value = parent.PropertyBag.GetProperty<string>(p.Property);
                if (p.Value.Split(',').Any(v => v == value))
                {
                    listPropertiesMatch.Add(p.Property);
                }
                else
                {
                    listPropertiesMatch.Clear();
                    break;
                }
            }
            return listPropertiesMatch;
        }

        private void RefreshErrors(Node node, Node parent)
        {
            GetConnectionsOfThisInterfaceWithNodes(parent).ForEach(con =>
            {
                var properties = DependentPropertiesMatch(parent, con);

                // The interface multiplicity is the ceiling for the summed Count of its connected
                // nodes.
                int max = con.Value.InterfaceInfo.Multiplicity;

                // Applies only when the node's product is allowed on the interface and every
                // dependent property of the host matches.
                if (con.Value.InterfaceInfo.Products.Any(p => p.Id == node.ProductInfo.Id) && properties.Any())
                {
                    int totalOfElements = 0;

                    // Running total: with max 2 and children of Count 1, 1, 1 the totals are 1, 2,
                    // 3, so only the third child gets an error; each child is cleared before the
                    // check.
                    con.Value.Nodes.ForEach(n =>
                    {
                        UnRegisterError(n);
                        totalOfElements += n.Count;
                        if (totalOfElements > max)
                        {
                            RegisterError(n, parent, max, properties);
                        }
                    });
                }
            });
        }

        private IEnumerable<KeyValuePair<int, Connection>> GetConnectionsOfThisInterfaceWithNodes(Node node)
        {
            // Reference comparison keeps only connections whose interface uses this behavior
            // instance and that have at least one node attached.
            return node.Connections.Where(i => i.Value.InterfaceInfo.Behavior == this && i.Value.Nodes.Any());
        }

        private void RegisterError(Node node, Node parent, int max, List<string> properties)
        {
            var descriptions = new List<string>();
            var attributeConstraint = new List<string>();

            // Localizes both the property name and the host's current value of it.
            foreach (var p in properties)
            {
                var description = _localizationService.GetValue(_languageService.CurrentLanguage.Key, p);
                var attributeName = parent.PropertyBag.GetProperty<string>(p);
                var attributeDescription = _localizationService.GetValue(_languageService.CurrentLanguage.Key, attributeName);

                descriptions.Add(description);
                attributeConstraint.Add(attributeDescription);
            }

            var name = _productNameHander.GetNameByAspects(node, nameof(Aspects.Type));
            var nameDevice = _productNameHander.GetNameByAspects(parent, nameof(Aspects.Category));
            // The condition text is the host category followed by the localized property values.
            var conditions = nameDevice + ", " + string.Join(",", attributeConstraint);
            var auxPowerString = Resources.AuxPowerSupplySource;
            var category = _productNameHander.GetNameByAspects(parent, nameof(Aspects.Category));

            // A positive limit yields one general message with the limit; a zero or negative limit
            // registers a separate message for each matching property.
            if (max > 0)
            {
                var message = string.Format(Resources.GeneralLimitError, conditions, max);
                _modelErrorRegister.Register(node, FireModelDefinitions.PropertiesForDependentPropertyLimitAttribute, ErrorId, message,
                    ErrorTypes.Constraint | ErrorTypes.Dependent);
            }
            else
            {
                for (int i = 0; i < descriptions.Count; i++)
                {
                    var message = string.Format(Resources.SignalingHighPerformanceFieldbusLimitError, category, name, nameDevice, attributeConstraint[i], auxPowerString);
                    _modelErrorRegister.Register(node, FireModelDefinitions.PropertiesForDependentPropertyLimitAttribute, ErrorId, message,
                        ErrorTypes.Constraint | ErrorTypes.Dependent);
                }
            }
        }

        private void UnRegisterError(Node panel)
        {
            _modelErrorRegister.Unregister(panel, ErrorId);
        }

        private void UnRegisterErrorForChildren(Node parent)
        {
            _modelHelper.GetChildren(parent).ForEach(UnRegisterError);
        }

        /// <summary>
        /// Parsed entry: interface id, property name, and its comma-separated allowed values.
        /// </summary>
        private sealed class PropertiesForDependentPropertyLimitStruct
        {
            public int InterfaceId { get; set; }

            public string Property { get; set; }

            public string Value { get; set; }
        }
    }
}
