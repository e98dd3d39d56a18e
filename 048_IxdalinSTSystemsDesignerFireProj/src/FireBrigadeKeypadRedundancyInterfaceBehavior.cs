/*
 * Keeps one project-level model error on the root node. The error is raised when the localized
 * FireBrigadeRedundancy rule applies, at least one panel is redundant, and exactly one node hangs
 * off the root on the fire brigade keypad redundancy interface. Connection and property events
 * either clear the error at once or queue Calculate on the root pipeline. Calculate then rechecks
 * all three conditions.
 */
using System;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
  public class FireBrigadeKeypadRedundancyInterfaceBehavior : IRuntimeService, IRuntimeChangeConnectionObserver, IRuntimeChangePropertyObserver, IRuntimeInterfaceBehavior, IRuntimeInterfaceDisconnectingBehavior, IPipelineCalculator
  {
    private const string MessageKeypadRedundancy = "FireBrigadeKeypadRedundancyError";
    private readonly ILocalizedRules _localizedRules;
    private readonly IRuntime _runtime;
    private readonly IRuntimeHelper _runtimeHelper;
    private readonly IProductNameHander _productNameHandler;
    private readonly IModelErrorRegister _modelErrorRegister;
    private readonly Vde0833Helper _vdeHelper;
    private readonly int _fireBrigadeKeypadRedundancyId;

    /// <summary>
    /// Resolves the keypad interface id once, for Calculate and GetKeypadTaxonomy. The
    /// panel-to-system id is used only to subscribe to its connection changes.
    /// </summary>
    public FireBrigadeKeypadRedundancyInterfaceBehavior(ILocalizedRules localizedRules, IModelErrorRegister modelErrorRegister, IModelHelper modelHelper, IRuntimeChangeController runtimeChangeController, IRuntime runtime, IRuntimeHelper runtimeHelper, IProductNameHander productNameHandler, Vde0833Helper vdeHelper)
    {
      ArgumentChecker.ThrowIfNullFast(modelHelper);
      ArgumentChecker.ThrowIfNullFast(runtimeChangeController);
      _localizedRules = localizedRules;
      _runtime = runtime;
      _runtimeHelper = runtimeHelper;
      _productNameHandler = productNameHandler;
      _vdeHelper = vdeHelper;
      _modelErrorRegister = modelErrorRegister;
      _fireBrigadeKeypadRedundancyId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.FireBrigadeKeypadRedundancyInterface);
      int interfaceIdByName = modelHelper.GetInterfaceIdByName(FireModelDefinitions.PanelToSystem);
      runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.RedundantPanelProperty, (IRuntimeChangePropertyObserver) this);
      runtimeChangeController.SubscribePropertyChanged("ProjectCountry", (IRuntimeChangePropertyObserver) this);
      runtimeChangeController.SubscribeConnectionChanged(interfaceIdByName, (IRuntimeChangeConnectionObserver) this);
    }

    /// <summary>
    /// Connects a rooted node to the project root on the given interface and queues a recheck.
    /// Unrooted nodes are skipped but still reported as satisfied.
    /// </summary>
    public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
    {
      ArgumentChecker.ThrowIfNullFast(node);
      if (node.IsRooted)
      {
        this._runtimeHelper.Connect(node, interfaceInfo, this._runtime.Root, context, -1);
        this._runtime.AddToPipeline((IPipelineCalculator) this, this._runtime.Root);
      }
      return true;
    }

    /// <summary>
    /// The root's keypad count may have dropped, so the check is queued instead of decided here.
    /// </summary>
    public void Disconnected(Node node, InterfaceInfo interfaceInfo, Node host)
    {
      ArgumentChecker.ThrowIfNullFast(node);
      this._runtime.AddToPipeline((IPipelineCalculator) this, this._runtime.Root);
    }

    public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
    {
      ArgumentChecker.ThrowIfNullFast(change);
      // Only disconnections act here: once no redundant panel is left, the error is cleared
      // directly without queuing Calculate.
      if (change.Connect || this.HasRedundantPanels())
        return;
      this.UnRegisterMessage();
    }

    public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
    {
      ArgumentChecker.ThrowIfNullFast(change);
      if (change.PropertyId == FireModelDefinitions.RedundantPanelProperty)
      {
        if (PanelRedundancyHelper.IsRedundant(change.NewValue.ToString()))
        {
          // If another panel was already redundant, the redundant-panel condition was already true
          // before this change, so no recheck is queued. The changed node is excluded so that its
          // new value does not count.
          if (this.HasRedundantPanelsWithoutSelf(change.Node))
            return;
          this._runtime.AddToPipeline((IPipelineCalculator) this, this._runtime.Root);
          return;
        }
        // Turning a panel non-redundant matters only when it was the last redundant one; then the
        // error is cleared at once.
        if (this.HasRedundantPanels())
          return;
        this.UnRegisterMessage();
      }
      else
      {
        // A country change queues Calculate only when rule validity differs between the old and
        // new country. For example, if the rule is valid for the old country but not the new one,
        // Calculate finds RuleApplies false and unregisters.
        if (!(change.PropertyId == "ProjectCountry") || this.RuleApplies((string) change.OldValue) == this.RuleApplies((string) change.NewValue))
          return;
        this._runtime.AddToPipeline((IPipelineCalculator) this, this._runtime.Root);
      }
    }

    public void Calculate(Node node, SearchContext context)
    {
      ArgumentChecker.ThrowIfNullFast(node);
      // Calculate is queued with the root, so this counts the root's nodes on the keypad
      // interface.
      int count = node.Connections[this._fireBrigadeKeypadRedundancyId].Nodes.Count;
      bool ruleApplies = this.RuleApplies();
      bool hasRedundantPanels = this.HasRedundantPanels();
      // Registers only with exactly one keypad; no keypad or two or more keypads clear the error.
      bool shouldRegister = ruleApplies & hasRedundantPanels && count == 1;
      // Any keypad count other than one clears the error.
      bool shouldUnregister = !ruleApplies || !hasRedundantPanels || count != 1;
      if (shouldRegister)
        this.RegisterMessage();
      else if (shouldUnregister)
        this.UnRegisterMessage();
    }

    private void RegisterMessage()
    {
      string keypadTaxonomy = this.GetKeypadTaxonomy();
      string errorMessage = string.Format(TextResources.Resources.FireBrigadeKeypadRedundancyError, keypadTaxonomy);
      // The error is stored under the key that UnRegisterMessage removes, so both strings must
      // match.
      this._modelErrorRegister.Register(this._runtime.Root, (string) null, "FireBrigadeKeypadRedundancyError", errorMessage, (ErrorTypes) 770, (INavigationalView) null, (DistributionActionTypes) 0);
    }

    private void UnRegisterMessage()
    {
      this._modelErrorRegister.Unregister(this._runtime.Root, "FireBrigadeKeypadRedundancyError");
    }

    private string GetKeypadTaxonomy()
    {
      // First throws on an empty list; this is reached only after Calculate has seen exactly one
      // node.
      Node node = this._runtime.Root.Connections[this._fireBrigadeKeypadRedundancyId].Nodes.First<Node>();
      return this._productNameHandler.GetNameByAspects(node, new string[1]
      {
        "Type"
      });
    }

    private bool RuleApplies()
    {
      return this._localizedRules.IsValid("FireBrigadeRedundancy");
    }

    /// <summary>
    /// Checks a given country, so PropertyChanged can compare the old and new ProjectCountry
    /// values.
    /// </summary>
    private bool RuleApplies(string country)
    {
      return this._localizedRules.IsValid("FireBrigadeRedundancy", country);
    }

    private bool HasRedundantPanels()
    {
      return this._vdeHelper.AllPanels().Any<Node>((Func<Node, bool>) (p => PanelRedundancyHelper.IsRedundant(p)));
    }

    private bool HasRedundantPanelsWithoutSelf(Node panel)
    {
      return this._vdeHelper.AllPanels().Where<Node>((Func<Node, bool>) (n => n != panel)).Any<Node>((Func<Node, bool>) (p => PanelRedundancyHelper.IsRedundant(p)));
    }
  }
}
