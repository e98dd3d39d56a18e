/*
 * Checks product availability against lazily created filter rules and keeps design errors in the
 * model error register in step with node changes. The service subscribes to node changes for every
 * product and to each rule's FilterChanged event. When a node is added, each rule is checked, and
 * a failing rule registers an error on the node or its scoped parent. The node records that error
 * in a PortfolioMarker array in its property bag. On removal, the marker is stripped and the error
 * is unregistered once no node still points at it. Products flagged Removed are tracked by id and
 * reported as one error on the runtime root.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using Ixdalin.ST.SystemsDesigner.Common.Model.Imp.TextResources;
	using Ixdalin.ST.SystemsDesigner.Common.PIM;
	using Ixdalin.ST.SystemsDesigner.Foundation;

	internal class PortfolioService : IPortfolioService, IRuntimeChangeNodeObserver
	{
		private readonly IModelHelper _helper;
		private readonly IProductInfoProvider _pim;
		private readonly IRuntime _runtime;
		private readonly IModelErrorRegister _modelErrorRegister;
		private readonly PortfolioServiceCache _portfolioServiceCache;
		private readonly KitInterfaceBehavior _kitInterfaceBehavior;
		private readonly ILocalizationService _localizationService;
		private readonly IProductNameHander _productNameHander;
		private readonly int _isRemovedAttributeId;
		private readonly int _forceAvailabilityAttributeId;
		private readonly int _networkingExtensionsInterfaceId;
		private readonly IEnumerable<Lazy<IAvailabilityFilterRule>> _availabilityFilterRules;
		private readonly ILanguageService _languageService;
		/// <summary>
		/// Ids of products added while flagged Removed; this set drives the single root-level
		/// Removed error.
		/// </summary>
		private readonly HashSet<int> _removedFromModelProducts = new HashSet<int>();

		public PortfolioService(
				IModelHelper helper,
				IProductInfoProvider pim,
				IRuntimeChangeController runtimeChangeController,
				IRuntime runtime,
				IModelErrorRegister modelErrorRegister,
				ILocalizationService localizationService,
				KitInterfaceBehavior kitInterfaceBehavior,
				IProductNameHander productNameHander,
				PortfolioServiceCache portfolioServiceCache,
				IEnumerable<Lazy<IAvailabilityFilterRule>> availabilityFilterRules,
				ILanguageService languageService)
		{
			_helper = helper;
			_pim = pim;
			_runtime = runtime;
			_modelErrorRegister = modelErrorRegister;
			_portfolioServiceCache = portfolioServiceCache;
			_languageService = languageService;
			_kitInterfaceBehavior = kitInterfaceBehavior;
			_localizationService = localizationService;
			_productNameHander = productNameHander;
			_availabilityFilterRules = availabilityFilterRules;
			_isRemovedAttributeId = helper.GetAttributeId("Removed");
			_forceAvailabilityAttributeId = helper.GetAttributeId("ForceAvailability");
			_networkingExtensionsInterfaceId = helper.GetInterfaceIdByName(PropertyDefinitions.NetworkingExtensionsInterface);
			_helper.AllProducts.ForEach(p => runtimeChangeController.SubscribeNodeChanged(p.Id, this));
			this.InitializeAvailabilityFilterRules();
		}

		private void InitializeAvailabilityFilterRules()
		{
			foreach (var availabilityFilterRule in _availabilityFilterRules)
			{
				// Reading Value creates each rule. Rules whose Value is null are skipped here and
				// in the other loops over the rules.
				if (availabilityFilterRule.Value != null)
				{
					availabilityFilterRule.Value.FilterChanged += this.OnFilterChanged;
				}
			}
		}

		public bool IsAvailable(Node node, ProductInfo product)
		{
			ArgumentChecker.ThrowIfNullFast(product);

			// The first non-null rule that reports false makes the product unavailable. Only when
			// all rules pass does the Removed attribute decide.
			foreach (var availabilityFilterRule in _availabilityFilterRules)
			{
				if (availabilityFilterRule.Value != null && !availabilityFilterRule.Value.IsAvailable(node, product))
				{
					return false;
				}
			}

			return !this.IsRemovedFromModel(product);
		}

		public string GetAvailabilityStatus(ProductInfo product)
		{
			var country = this.CurrentCountry();
			// Returns an empty string when the country has no cache entry or the product has no
			// status in it.
			return this.GetProductStatusByCountry(country, product.Id);
		}

		public void NodeChanged(RuntimeChangeNode change, SearchContext context)
		{
			ArgumentChecker.ThrowIfNullFast(change);

			foreach (var availabilityFilterRule in _availabilityFilterRules)
			{
				if (availabilityFilterRule.Value != null)
				{
					// For an added node every rule is verified; for a removed node each rule's
					// markers and errors are cleared. In both cases the Removed-products error is
					// refreshed afterwards.
					if (change.Add)
					{
						this.VerifyNodeErrors(change.Node, availabilityFilterRule.Value);
					}
					else
					{
						this.RemoveErrorsFromNode(change.Node, availabilityFilterRule.Value);
					}
				}
			}

			this.RegisterRemovedFromModelErrors(change);
		}

		private string GetProductStatusByCountry(string country, int productId)
		{
			if (_portfolioServiceCache.ProductStatusByCountry.TryGetValue(country, out var statusesByCountry))
			{
				return statusesByCountry.FirstOrDefault(p => p.ProductId == productId)?.Status ?? string.Empty;
			}

			return string.Empty;
		}

		private void OnFilterChanged(object sender, UnavailableProductsChangedEventArgs e)
		{
			// Changes raised by undo are ignored. Otherwise the nodes returned by GetChildren for
			// the event's node are re-verified against the one rule that changed.
			if (!e.CalledFromUndo)
			{
				var dependentNodes = _helper.GetChildren(e.Node).ToList();
				this.VerifyNodes(dependentNodes, e.Rule);
			}
		}

		private bool IsRemovedFromModel(ProductInfo product)
		{
			if (product.Attributes.TryGet(_isRemovedAttributeId, out int isRemoved))
			{
				// The attribute is read as an int, and any value above zero means removed. A
				// missing attribute means not removed.
				return isRemoved > 0;
			}

			return false;
		}

		private bool IsKit(Node node)
		{
			// A node counts as a kit when it has a down-direction connection with the kit
			// interface behavior that holds at least one node.
			var firstDownProductNode = node.Connections.Values.FirstOrDefault(s => s.Nodes.Count > 0
			                                                                       && s.InterfaceInfo.IsDownDirection
			                                                                       && s.InterfaceInfo.Behavior == _kitInterfaceBehavior);
			return firstDownProductNode != null;
		}

		private bool IsNetworkingExtension(Node node)
		{
			// Only the interface id is compared here, so an empty connection still counts.
			var firstDownProductNode = node.Connections.Values.FirstOrDefault(s => s.InterfaceInfo.Id == _networkingExtensionsInterfaceId);
			return firstDownProductNode != null;
		}

		private string CurrentCountry()
		{
			// Without a root, the EmeaPortfolio key is used, which is the list
			// PortfolioServiceCache fills with every product not otherwise listed.
			if (_runtime.Root == null)
			{
				return "EmeaPortfolio";
			}

			return _runtime.Root.PropertyBag.GetProperty<string>("ProjectCountry");
		}

		private void VerifyNodes(List<Node> nodes, IAvailabilityFilterRule rule)
		{
			// Every node is cleared before any is verified, so verification starts with none of
			// this rule's markers on the listed nodes.
			nodes.ForEach(n => this.RemoveErrorsFromNode(n, rule));
			nodes.ForEach(n => this.VerifyNodeErrors(n, rule));
		}

		private void RemoveErrorsFromNode(Node node, IAvailabilityFilterRule rule)
		{
			// Markers are stored in the node's property bag under PortfolioMarker, and rules are
			// identified by their runtime type name.
			var portfolioMarkers = node.PropertyBag.GetProperty<PortfolioMarker[]>("PortfolioMarker");

			if (portfolioMarkers != null && portfolioMarkers.Length != 0)
			{
				var availabilityType = rule.GetType().Name ?? "PortfolioService";
				// The error node is read before the marker is removed, because UnRegisterError
				// then checks whether any remaining node still refers to it.
				var errorNode = portfolioMarkers.FirstOrDefault(m => m.Rule == availabilityType)?.ErrorNode;

				this.RemovePortfolioMarker(node, availabilityType);
				this.UnRegisterError(errorNode, availabilityType);
			}
		}

		private void UnRegisterError(Node errorNode, string rule)
		{
			if (errorNode != null)
			{
				var root = _runtime.Root;
				// The error is unregistered only when no node among the root's children still
				// holds a marker for this error node and rule. E.g. if two nodes share scoped
				// parent P, P's error stays until the second node is cleared.
				var dependents = _helper.GetChildren(root).ToList();
				var affectedDependentNodes = dependents.Where(n =>
				{
					var portfolioMarkers = n.PropertyBag.GetProperty<PortfolioMarker[]>("PortfolioMarker");
					return portfolioMarkers != null && portfolioMarkers.Any(m => m.ErrorNode == errorNode && m.Rule == rule);
				}).ToList();

				if (affectedDependentNodes.Count == 0)
				{
					_modelErrorRegister.Unregister(errorNode, rule);
				}
			}
		}

		private void VerifyNodeErrors(Node node, IAvailabilityFilterRule rule)
		{
			// Kit nodes are skipped unless they also have a networking-extension connection.
			if (this.IsKit(node) && !this.IsNetworkingExtension(node))
			{
				return;
			}

			if (!rule.IsAvailable(node, node.ProductInfo))
			{
				var scopedParent = _helper.GetScopedParentOrSelf(node);
				// The error goes on the scoped parent, except for products IsScoped reports as
				// scoped, which carry the error on the node itself because null falls back to the
				// node.
				this.RefreshErrors(rule, node, _helper.IsScoped(node.ProductInfo) ? null : scopedParent);
			}
		}

		private void RefreshErrors(IAvailabilityFilterRule rule, Node node, Node scopedParent)
		{
			var availabilityType = rule.GetType().Name;

			// With a scoped parent, the node's earlier marker for this rule and the parent's error
			// are dropped first, so the error is registered again with the current message.
			if (scopedParent != null)
			{
				this.RemovePortfolioMarker(node, availabilityType);
				_modelErrorRegister.Unregister(scopedParent, availabilityType);
			}

			this.AddPortfolioMarker(node, scopedParent ?? node, availabilityType);

			var errorMessage = rule.GetErrorMessage(node.ProductInfo, scopedParent ?? node);

			_modelErrorRegister.Register(scopedParent ?? node, null, availabilityType, errorMessage, ErrorTypes.Design);
		}

		private void AddPortfolioMarker(Node node, Node errorNode, string rule)
		{
			var availabilityType = rule;
			var portfolioMarkers = node.PropertyBag.GetProperty<PortfolioMarker[]>("PortfolioMarker");

			if (portfolioMarkers == null)
			{
				node.PropertyBag.SetProperty("PortfolioMarker",
						new[]
						{
							new PortfolioMarker { ErrorNode = errorNode, Rule = rule }
						});
			}
			else
			{
				// A marker is added only when the same error node and rule pair is absent. The
				// array is replaced rather than modified in place.
				if (!portfolioMarkers.Any(m => m.ErrorNode == errorNode && m.Rule == availabilityType))
				{
					var markers = portfolioMarkers.ToList();
					markers.Add(new PortfolioMarker { ErrorNode = errorNode, Rule = rule });
					node.PropertyBag.SetProperty("PortfolioMarker", markers.ToArray());
				}
			}
		}

		private void RemovePortfolioMarker(Node node, string rule)
		{
			var portfolioMarkers = node.PropertyBag.GetProperty<PortfolioMarker[]>("PortfolioMarker");

			if (portfolioMarkers != null)
			{
				// Drops every marker of this rule, whatever its error node.
				node.PropertyBag.SetProperty("PortfolioMarker", portfolioMarkers.Where(m => m.Rule != rule).ToArray());
			}
		}

		private void RegisterRemovedFromModelErrors(RuntimeChangeNode change)
		{
			var removedFromModelProduct = change.Node.ProductInfo;

			// Removed products are counted once by id; an id leaves the set only when a node is
			// removed, has no parent and no other node of that product remains.
			if (change.Add && this.IsRemovedFromModel(removedFromModelProduct) && !_removedFromModelProducts.Contains(removedFromModelProduct.Id))
			{
				_removedFromModelProducts.Add(removedFromModelProduct.Id);
			}
			else if (!change.Add && _helper.GetParent(change.Node) == null
			         && !_helper.GetChildren(_runtime.Root).Any(n => n != change.Node && n.ProductInfo.Id == removedFromModelProduct.Id))
			{
				_removedFromModelProducts.Remove(removedFromModelProduct.Id);
			}

			var root = _runtime.Root;
			// The root error is unregistered and then rebuilt from the current set, so it either
			// lists every tracked product or disappears when the set is empty.
			_modelErrorRegister.Unregister(root, "Removed");

			if (_removedFromModelProducts.Count > 0)
			{
				var removed = this.GetRemoved();
				var country = root.PropertyBag.GetProperty<string>("ProjectCountry");
				// The project country key is turned into a display name through the localization
				// service before it goes into the message.
				var countryName = _localizationService[country];
				_modelErrorRegister.Register(root, null, "Removed", string.Format(Resources.PortfolioError, countryName, removed), ErrorTypes.Design);
			}
		}

		private string GetRemoved()
		{
			var result = new List<string>();

			foreach (var productId in _removedFromModelProducts)
			{
				var productInfo = _helper.AllProducts.FirstOrDefault(ap => ap.Id == productId);
				// Products without a Ctn are named by the first taxonomy aspect's display text in
				// the system language. Names are joined with "; ", e.g. "A; B".
				var productName = string.IsNullOrEmpty(productInfo.Ctn) ?
						productInfo.Taxonomy.Aspects.FirstOrDefault()?.ValueDisplays[_languageService.SystemLanguage.Key] : productInfo.Ctn;

				result.Add(productName);
			}

			return string.Join("; ", result);
		}
	}
}
