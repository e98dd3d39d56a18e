/*
 * Enables or disables country-dependent connections as the project country changes. At
 * construction it gathers the distinct tree up-interfaces that carry the
 * CountryDependentInterfaces attribute and subscribes to changes of the ProjectCountry property.
 * It also subscribes to connection changes on the first tree down-interface of every product whose
 * up-interfaces carry that attribute. A country change re-evaluates the matching upward
 * connections of the runtime root's children, and a new connection re-evaluates those of the
 * connected node. Each interface is enabled when its semicolon-separated country list contains the
 * current country and disabled otherwise. Error messages go to the node, or to its parent when the
 * interface is scoped Hidden.
 */
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    internal class CountryDependentDisabledConnectionHandler : DisabledConnectionHandler
        , IRuntimeService, IRuntimeChangePropertyObserver, IRuntimeChangeConnectionObserver
    {
        private const string ErrorSourceId = "CountryDependentDisabledConnectionHandler";

        private readonly IProductNameHander _productNameHandler;
        private readonly IRuntime _runtime;
        private readonly IModelHelper _modelHelper;
        private readonly IModelErrorRegister _modelErrorRegister;
        private readonly int _countryDependentInterfacesAttributeId;
        private readonly int _scopedInterfaceId;
        /// <summary>
        /// Distinct tree up-interfaces whose attributes include a country list; only connections on
        /// these are enabled or disabled by this handler.
        /// </summary>
        private readonly List<InterfaceInfo> _countryDependentInterfaces;
        private readonly ILocalizationService _localizationService;
        private readonly ILanguageService _languageService;

        public CountryDependentDisabledConnectionHandler(IDisabledConnectionManager disabledConnectionManager, IProductNameHander productNameHandler, IRuntime runtime,
            IRuntimeChangeController runtimeChangeController, IModelHelper modelHelper, IModelErrorRegister modelErrorRegister, ILocalizationService localizationService,
            ILanguageService languageService)
            : base(disabledConnectionManager)
        {
            _productNameHandler = productNameHandler;
            _runtime = runtime;
            _modelHelper = modelHelper;
            _modelErrorRegister = modelErrorRegister;
            _localizationService = localizationService;
            _languageService = languageService;

            _countryDependentInterfacesAttributeId = _modelHelper.GetAttributeId("CountryDependentInterfaces");
            _scopedInterfaceId = _modelHelper.GetAttributeId("ScopedInterface");

            runtimeChangeController.SubscribePropertyChanged("ProjectCountry", this);

            _countryDependentInterfaces = _modelHelper.AllProducts.SelectMany(p => p.UpInterfaces).Distinct().
                Where(i => i.IsTree && i.Attributes.ContainsString(_countryDependentInterfacesAttributeId)).ToList();

            // Unlike the list above, this up-interface check does not require IsTree. Each
            // matching product must have a tree down-interface, because First throws when none
            // exists.
            _modelHelper.AllProducts.Where(p => p.UpInterfaces.Any(i => i.Attributes.ContainsString(_countryDependentInterfacesAttributeId))).
                Select(p => p.DownInterfaces.First(i => i.IsTree))
                .ForEach(i => runtimeChangeController.SubscribeConnectionChanged(i.Id, this));
        }

        public override void RegisterError(Node node)
        {
            ArgumentChecker.ThrowIfNullFast(node);

            // the error is attached to the parent node, because the user doesn't see the hidden node in the CollectionView / MarketView
            var errorId = ErrorId(node);
            // The error id comes from the hidden node itself, so registration and removal pair up
            // even though the entry sits on the parent.
            Node errorNode = IsHiddenScope(node) ? _modelHelper.GetParentOrTemp(node) : node; 
            RegisterErrorMessage(errorNode, errorId);
        }

        public override void UnRegisterError(Node node)
        {
            ArgumentChecker.ThrowIfNullFast(node);

            // the error is attached to the parent node, because the user doesn't see the hidden node in the CollectionView / MarketView
            var errorId = ErrorId(node);
            Node errorNode = IsHiddenScope(node) ? _modelHelper.GetParentOrTemp(node) : node;
            _modelErrorRegister.Unregister(errorNode, errorId);
        }

        /// <summary>
        /// Ignores the change details and rechecks every child of the root that has an upward
        /// connection on a country-dependent interface.
        /// </summary>
        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            foreach (Node node in _modelHelper.GetChildren(_runtime.Root).Where(p => p.Connections.Values.Any(c => !c.InterfaceInfo.IsDownDirection && _countryDependentInterfaces.Contains(c.InterfaceInfo))))
            {
                foreach (Connection connection in node.Connections.Values.Where(c => !c.InterfaceInfo.IsDownDirection && _countryDependentInterfaces.Contains(c.InterfaceInfo)))
                {
                    if (InterfaceIsValidForCurrentProjectCountry(connection.InterfaceInfo))
                    {
                        SetEnabled(node, connection.InterfaceInfo);
                    }
                    else
                    {
                        SetDisabled(node, connection.InterfaceInfo);
                    }
                }
            }

        }

        public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            // Disconnects return at once. On a connect, every country-dependent upward connection
            // of the node is re-evaluated, not only the new one.
            if (!change.Connect)
            {
                return;
            }

            foreach (Connection connection in change.Node.Connections.Values.Where(c => !c.InterfaceInfo.IsDownDirection && _countryDependentInterfaces.Contains(c.InterfaceInfo)))
            {
                if (InterfaceIsValidForCurrentProjectCountry(connection.InterfaceInfo))
                {
                    SetEnabled(change.Node, connection.InterfaceInfo);
                }
                else
                {
                    SetDisabled(change.Node, connection.InterfaceInfo);
                }
            }
        }

        private static string ErrorId(Node node)
        {
            // One id per node; for example, a DebugId of 42 gives
            // "CountryDependentDisabledConnectionHandler42".
            return ErrorSourceId + node.DebugId.ToString();
        }

        private bool InterfaceIsValidForCurrentProjectCountry(InterfaceInfo interfaceInfo)
        {
            if (interfaceInfo.Attributes.TryGet(_countryDependentInterfacesAttributeId, out string value))
            {
                // Exact, case-sensitive match against the split list: "DE;AT" with country "AT" is
                // valid, with "A" it is not. An interface without the attribute is always valid.
                return value.Split(';').Contains(CurrentCountry());
            }

            return true;
        }

        private void RegisterErrorMessage(Node node, string errorId)
        {
            // Clears any earlier entry under this id first, so the new message with the current
            // country name replaces it.
            _modelErrorRegister.Unregister(node, errorId);
            var name = _productNameHandler.GetNameByAspects(node, "Category");
            var message = string.Format(TextResources.Resources.DisabledLineByCountryWithProductsConfigured, name, CurrentCountryLocalized());
            _modelErrorRegister.Register(node, null, errorId, message, ErrorTypes.InvalidData | ErrorTypes.HighImportance, null, DistributionActionTypes.None);
        }

        private bool IsHiddenScope(Node node)
        {
            // Only the first country-dependent up-interface of the product is checked, and only
            // the exact value "Hidden" counts.
            var query = node.ProductInfo.UpInterfaces.FirstOrDefault(i => _countryDependentInterfaces.Contains(i));
            if (query is not null && query.Attributes.TryGet(_scopedInterfaceId, out string value) && value == "Hidden")
            {
                return true;
            }

            return false;
        }

        private string CurrentCountry()
        {
            // Read from the root's property bag on every call, so checks use the current country.
            return _runtime.Root.PropertyBag.GetProperty<string>("ProjectCountry");
        }

        private string CurrentCountryLocalized()
        {
            // The country name is localized in the system language, not the current language.
            return _localizationService.GetValue(_languageService.SystemLanguage.Key, CurrentCountry());
        }
    }
}
