/*
 * Keeps every node attached to this redundancy interface in step with two conditions: the
 * "FireBrigadeRedundancy" localized rule applies, and at least one panel is redundant. The change
 * observers do not touch nodes themselves. They queue this object as a pipeline calculator on the
 * runtime root, and Calculate later applies the outcome to each node of the root connection owned
 * by this behavior. The node property "RedundancyManuallyRemoved" is written in PropertyChanged
 * when the user turns NeedsRedundancy off. UpdateNode reads it to decide between re-enabling
 * redundancy and only reporting an error.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
  public class FireBrigadeRedundancyInterfaceBehavior : IRuntimeService, IRuntimeChangeConnectionObserver, IRuntimeChangePropertyObserver, IRuntimeInterfaceBehavior, IPipelineCalculator
  {
    private const string InfoRedundancyAdded = "RedundancyAddedDueToRedundantPanel";
    private const string InfoCanRemoveRedundancy = "RedundancyCanBeRemovedDueToRedundantPanel";
    private const string ErrorMustAddRedundancy = "RedundancyCanBeRemovedDueToRedundantPanel";
    private readonly ILocalizedRules _localizedRules;
    private readonly IRuntime _runtime;
    private readonly IRuntimeHelper _runtimeHelper;
    private readonly IProductNameHander _productNameHandler;
    private readonly IModelErrorRegister _modelErrorRegister;
    private readonly Vde0833Helper _vdeHelper;
    /// <summary>
    /// Resolved once from the model definitions; it is used both to subscribe and to filter
    /// incoming connection changes.
    /// </summary>
    private readonly int _panelToSystemId;

    public FireBrigadeRedundancyInterfaceBehavior(
      ILocalizedRules localizedRules,
      IModelErrorRegister modelErrorRegister,
      IModelHelper modelHelper,
      IRuntimeChangeController runtimeChangeController,
      IRuntime runtime,
      IRuntimeHelper runtimeHelper,
      IProductNameHander productNameHandler,
      Vde0833Helper vdeHelper)
    {
      ArgumentChecker.ThrowIfNullFast(modelHelper);
      ArgumentChecker.ThrowIfNullFast(runtimeChangeController);
      this._localizedRules = localizedRules;
      this._runtime = runtime;
      this._runtimeHelper = runtimeHelper;
      this._productNameHandler = productNameHandler;
      this._vdeHelper = vdeHelper;
      this._modelErrorRegister = modelErrorRegister;
      this._panelToSystemId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.PanelToSystem);
      // These subscriptions and SatisfyBacklog are the only places that queue a calculation.
      runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.RedundantPanelProperty, (IRuntimeChangePropertyObserver) this);
      runtimeChangeController.SubscribePropertyChanged("NeedsRedundancy", (IRuntimeChangePropertyObserver) this);
      runtimeChangeController.SubscribePropertyChanged("ProjectCountry", (IRuntimeChangePropertyObserver) this);
      runtimeChangeController.SubscribeConnectionChanged(this._panelToSystemId, (IRuntimeChangeConnectionObserver) this);
    }

    /// <summary>
    /// Connects a rooted node to the runtime root, which is where Calculate and PropertyChanged
    /// look for this behavior's connection; non-rooted nodes are not connected but still report
    /// success.
    /// </summary>
    public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
    {
      ArgumentChecker.ThrowIfNullFast(node);
      if (node.IsRooted)
      {
        this._runtimeHelper.Connect(node, interfaceInfo, this._runtime.Root, context, -1);
        // A calculation is queued here only when redundancy is currently required.
        if (this.RuleApplies() && this.HasRedundantPanels())
          this._runtime.AddToPipeline((IPipelineCalculator) this, this._runtime.Root);
      }
      return true;
    }

    public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
    {
      ArgumentChecker.ThrowIfNullFast(change);
      if (change.Interface.Id != this._panelToSystemId)
        return;
      bool isRedundantPanel = PanelRedundancyHelper.IsRedundant(change.Node);
      // Only connects or disconnects of a redundant panel matter; the non-short-circuit &
      // evaluates both operands.
      if (!(this.RuleApplies() & isRedundantPanel))
        return;
      this._runtime.AddToPipeline((IPipelineCalculator) this, this._runtime.Root);
    }

    public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
    {
      ArgumentChecker.ThrowIfNullFast(change);
      if (change.PropertyId == FireModelDefinitions.RedundantPanelProperty)
      {
        // Any change to the redundant-panel flag is queued while the rule applies, so a panel that
        // stops being redundant can still lead to a "can be removed" message.
        if (!this.RuleApplies())
          return;
        this._runtime.AddToPipeline((IPipelineCalculator) this, this._runtime.Root);
      }
      else if (change.PropertyId == "ProjectCountry")
      {
        // Queues only when the country change flips the rule's validity, for example valid under
        // the old country and invalid under the new one.
        if (this.RuleApplies((string) change.OldValue) == this.RuleApplies((string) change.NewValue))
          return;
        this._runtime.AddToPipeline((IPipelineCalculator) this, this._runtime.Root);
      }
      else
      {
        // Initialization changes are skipped so that loading a project does not set the
        // manual-removal flag.
        if (!(change.PropertyId == "NeedsRedundancy") || change.Initialization)
          return;
        bool redundancyRequired = this.RuleApplies() && this.HasRedundantPanels();
        bool newValue = (bool) change.NewValue;
        // The flag is true only when the user switches redundancy off while it is required; every
        // other user change clears it.
        if (redundancyRequired && !newValue)
          change.Node.PropertyBag.SetProperty("RedundancyManuallyRemoved", (object) true);
        else
          change.Node.PropertyBag.SetProperty("RedundancyManuallyRemoved", (object) false);
        // With the flag set, the queued calculation leads UpdateNode to report an error instead of
        // switching redundancy back on.
        if (redundancyRequired || !newValue && this.RuleApplies() && this.HasRedundantPanels())
          this._runtime.AddToPipeline((IPipelineCalculator) this, this._runtime.Root);
        // When redundancy is neither required nor enabled, nothing is queued and the "can be
        // removed" message is cleared here directly from all nodes of this behavior's root
        // connection.
        if (redundancyRequired || newValue)
          return;
        Connection connection = this._runtime.Root.Connections.Where<KeyValuePair<int, Connection>>((Func<KeyValuePair<int, Connection>, bool>) (c => c.Value.InterfaceInfo.Behavior == this)).Select<KeyValuePair<int, Connection>, Connection>((Func<KeyValuePair<int, Connection>, Connection>) (c => c.Value)).FirstOrDefault<Connection>();
        if (connection == null)
          return;
        connection.Nodes.ForEach<Node>((Action<Node>) (n => this._modelErrorRegister.Unregister(n, "RedundancyCanBeRemovedDueToRedundantPanel")));
      }
    }

    /// <summary>
    /// Computes the requirement once and applies it to each node of the root connection whose
    /// interface behavior is this instance; it does nothing if no such connection exists.
    /// </summary>
    public void Calculate(Node node, SearchContext context)
    {
      bool needsRedundancy = this.RuleApplies() && this.HasRedundantPanels();
      Connection connection = this._runtime.Root.Connections.Where<KeyValuePair<int, Connection>>((Func<KeyValuePair<int, Connection>, bool>) (c => c.Value.InterfaceInfo.Behavior == this)).Select<KeyValuePair<int, Connection>, Connection>((Func<KeyValuePair<int, Connection>, Connection>) (c => c.Value)).FirstOrDefault<Connection>();
      if (connection == null)
        return;
      connection.Nodes.ForEach<Node>((Action<Node>) (n => this.UpdateNode(n, needsRedundancy)));
    }

    /// <summary>
    /// Required and enabled clears the message. Required but disabled reports an error if the user
    /// removed it, and otherwise enables it. Not required but enabled suggests removal. Neither
    /// clears the messages and resets the manual flag.
    /// </summary>
    private void UpdateNode(Node node, bool needsRedundancy)
    {
      bool property = node.PropertyBag.GetProperty<bool>("NeedsRedundancy");
      if (needsRedundancy & property)
      {
        this._modelErrorRegister.Unregister(node, "RedundancyCanBeRemovedDueToRedundantPanel");
      }
      else
      {
        if (needsRedundancy)
        {
          if (node.PropertyBag.GetProperty<bool>("RedundancyManuallyRemoved"))
            this.NeedsRedundancy(node);
          else
            this.MakeRedundant(node);
        }
        else if (property)
        {
          this.CanRemoveRedundancy(node);
        }
        else
        {
          this._modelErrorRegister.Unregister(node, "RedundancyAddedDueToRedundantPanel");
          this._modelErrorRegister.Unregister(node, "RedundancyCanBeRemovedDueToRedundantPanel");
          this._modelErrorRegister.Unregister(node, "RedundancyCanBeRemovedDueToRedundantPanel");
          node.PropertyBag.SetProperty("RedundancyManuallyRemoved", (object) false);
        }
      }
    }

    /// <summary>
    /// Enables redundancy on the node and registers an informational message that carries the
    /// product's type name.
    /// </summary>
    private void MakeRedundant(Node node)
    {
      this._modelErrorRegister.Unregister(node, "RedundancyCanBeRemovedDueToRedundantPanel");
      this._modelErrorRegister.Unregister(node, "RedundancyCanBeRemovedDueToRedundantPanel");
      node.PropertyBag.SetProperty("NeedsRedundancy", (object) true);
      string name = this.GetName(node);
      string formattedIndexText = string.Format(Resources.RedundancyAddedDueToRedundantPanel, name);
      this._modelErrorRegister.Register(node, (string) null, "RedundancyAddedDueToRedundantPanel", formattedIndexText, ErrorTypes.Parameter | ErrorTypes.Runtime | ErrorTypes.Design, (INavigationalView) null);
    }

    /// <summary>
    /// Registers a message saying redundancy can be removed, formatted with the product's type
    /// name.
    /// </summary>
    private void CanRemoveRedundancy(Node node)
    {
      this._modelErrorRegister.Unregister(node, "RedundancyAddedDueToRedundantPanel");
      this._modelErrorRegister.Unregister(node, "RedundancyCanBeRemovedDueToRedundantPanel");
      string name = this.GetName(node);
      string formattedIndexText = string.Format(Resources.RedundancyCanBeRemovedDueToRedundantPanel, name);
      this._modelErrorRegister.Register(node, (string) null, "RedundancyCanBeRemovedDueToRedundantPanel", formattedIndexText, ErrorTypes.Parameter | ErrorTypes.Runtime | ErrorTypes.Design, (INavigationalView) null);
    }

    /// <summary>
    /// Registers an error-severity message instead of changing the property, leaving the user's
    /// manual choice in place.
    /// </summary>
    private void NeedsRedundancy(Node node)
    {
      this._modelErrorRegister.Unregister(node, "RedundancyAddedDueToRedundantPanel");
      this._modelErrorRegister.Unregister(node, "RedundancyCanBeRemovedDueToRedundantPanel");
      string name = this.GetName(node);
      string formattedIndexText = string.Format(Resources.RedundancyMustBeAddedDueToRedundantPanel, name);
      this._modelErrorRegister.Register(node, (string) null, "RedundancyCanBeRemovedDueToRedundantPanel", formattedIndexText, ErrorTypes.Error | ErrorTypes.Design, (INavigationalView) null);
    }

    /// <summary>
    /// The product name built from the "Type" aspect is the format argument of every message text.
    /// </summary>
    private string GetName(Node node) => this._productNameHandler.GetNameByAspects(node, new string[1]
    {
      "Type"
    });

    /// <summary>
    /// Checks the rule for the current project; the overload below checks a given country, as a
    /// country change needs.
    /// </summary>
    private bool RuleApplies() => this._localizedRules.IsValid("FireBrigadeRedundancy");

    private bool RuleApplies(string country) => this._localizedRules.IsValid("FireBrigadeRedundancy", country);

    /// <summary>
    /// False when the helper returns no panels.
    /// </summary>
    private bool HasRedundantPanels() => this._vdeHelper.AllPanels().Any<Node>((Func<Node, bool>) (p => PanelRedundancyHelper.IsRedundant(p)));
  }
}
