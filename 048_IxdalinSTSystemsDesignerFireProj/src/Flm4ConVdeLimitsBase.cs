using System;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;
using JetBrains.Annotations;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Shared logic for the module limit rules: it sums the "Count" of every node connected through
    /// InterfaceId and registers an error when the sum exceeds the interface multiplicity, but only
    /// where the country applies the Vde0833 dedication rule.
    /// </summary>
    public class Flm4ConVdeLimitsBase
    {
        private readonly IModelErrorRegister _modelErrorRegister;
        private readonly IModelHelper _modelHelper;
        private readonly ILocalizedRules _localizedRules;
        private readonly IProductNameHander _productNameHandler;
        private readonly IRuntimeHelper _runtimeHelper;

        public Flm4ConVdeLimitsBase(IRuntimeHelper runtimeHelper, IModelErrorRegister modelErrorRegister, IModelHelper modelHelper,
         IRuntimeChangeController runtimeChangeController, IProductNameHander productNameHandler,
          ILocalizedRules localizedRules)
        {
            ArgumentChecker.ThrowIfNullFast(modelHelper);
            ArgumentChecker.ThrowIfNullFast(runtimeChangeController);
            this._runtimeHelper = runtimeHelper;
            this._modelErrorRegister = modelErrorRegister;
            this._modelHelper = modelHelper;
            this._productNameHandler = productNameHandler;
            this._localizedRules = localizedRules;
        }

        public string Flm4ConProductLimitError { get; set; }

        public int InterfaceId { get; set; }

        /// <summary>
        /// This method is used to satisfy backlog behavior for Flm4ConSpecialDetectorsLimitInterfaceBehavior &
        /// Flm4ConPTDLimitInterfaceBehavior.
        /// </summary>
        /// <param name="node">Node on which the backlog has to be satisfied.</param>
        /// <param name="interfaceInfo">Interface information of the node.</param>
        /// <param name="context">The search context.</param>
        /// <returns>Value which indicates whether the backlog is satisfied (true) or not (false).</returns>
        [NotNull]
        public bool SatisfyBacklogBase([NotNull] Node node, [NotNull] InterfaceInfo interfaceInfo, [NotNull] SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(context);
            ArgumentChecker.ThrowIfNullFast(interfaceInfo);
            // Nodes that are not yet rooted are neither connected nor checked, yet the method
            // still reports success.
            if (node.IsRooted)
            {
                var module = this.GetModule(node);
                // The connection has to exist before the check, so that the new node's count is
                // part of the sum.
                _runtimeHelper.Connect(node, interfaceInfo, module, context);
                // The country is always read from the runtime root, so every node in a project is
                // checked against the same country.
                var country = node.RuntimeContext.Runtime.Root.PropertyBag.GetProperty<string>("ProjectCountry");
                this.CheckLimits(module, country);
            }

            return true;
        }

        /// <summary>
        /// This method is used to disconnect interface behavior for Flm4ConSpecialDetectorsLimitInterfaceBehavior &
        /// Flm4ConPTDLimitInterfaceBehavior.
        /// </summary>
        /// <param name="node">The disconnected node.</param>
        /// <param name="host">The node the disconnected node was connected to.</param>
        public void DisconnectedBase([NotNull] Node node, [NotNull] Node host)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(host);

            var country = node.RuntimeContext.Runtime.Root.PropertyBag.GetProperty<string>("ProjectCountry");
            // The check runs on the host, because the removed node no longer leads to the module
            // through its scoped parents.
            this.CheckLimits(host, country);
        }

        /// <summary>
        /// This method is used to handle the property change behavior for Flm4ConSpecialDetectorsLimitInterfaceBehavior &
        /// Flm4ConPTDLimitInterfaceBehavior.
        /// </summary>
        /// <param name="change">Holds runtime change information.</param>
        public void PropertyChangeBase([NotNull] RuntimeChangeProperty change)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            if (change.PropertyId == "ProjectCountry")
            {
                // Only children of the changed node that carry this interface are rechecked, and
                // each receives the new country directly, because the root property may not hold
                // it yet.
                var children = this._modelHelper.GetChildren(change.Node).Where(n => n.Connections
                    .Any(c => c.Value.InterfaceInfo.Id == InterfaceId)).ToList();

                children.ForEach(m => this.CheckLimits(m, (string)change.NewValue));
            }
            else if (change.PropertyId == "Count" && change.Node.IsRooted)
            {
                var isConnected = change.Node.Connections.Any(c => c.Value.InterfaceInfo.Id == InterfaceId);
                if (isConnected)
                {
                    var module = this.GetModule(change.Node);
                    var country = change.Node.RuntimeContext.Runtime.Root.PropertyBag.GetProperty<string>("ProjectCountry");
                    this.CheckLimits(module, country);
                }
            }
        }

        /// <summary>
        /// Return the module of the passed node.
        /// </summary>
        /// <param name="node">node entry</param>
        /// <returns>Module/FLM4/FDCIO/FAP/FCP of the node.</returns>
        public Node GetModule(Node node)
        {
            var parents = this._modelHelper.GetScopedParents(node);
            // The nearest scoped parent that carries this interface is taken; if none exists the
            // result is null, and CheckLimits would then fail.
            return parents.FirstOrDefault(i => i.Connections.Any(c => c.Value.InterfaceInfo.Id == InterfaceId));
        }

        /// <summary>
        /// Check limits.
        /// </summary>
        /// <param name="module">Module/FLM4/FDCIO/FAPC.</param>
        /// <param name="country">The country.</param>
        public void CheckLimits(Node module, string country)
        {
            // The old message is removed first so that every check starts clean; a module back
            // within its limit, or a country without the rule, therefore ends with no error.
            this.UnRegisterMessage(module);
            if (this._localizedRules.IsValid("Vde0833_Dedication", country))
            {
                var sum = 0;
                Connection interfaceInfo;
                var isConnected = module.Connections
                    .TryGetValue(this.InterfaceId, out interfaceInfo);
                if (isConnected)
                {
                    // The sum is taken over counts rather than nodes, so a single node with a
                    // count of 3 uses 3 units of capacity.
                    sum = interfaceInfo.Nodes.Sum(n => n.PropertyBag.GetProperty<int>("Count"));
                    // The multiplicity of the interface acts as the capacity; for example, with
                    // counts 4 and 3 and a multiplicity of 6 the sum is 7 > 6, so an error is
                    // registered, while a sum of exactly 6 passes.
                    var maxLimit = module.Connections[this.InterfaceId].InterfaceInfo.Multiplicity;
                    if (sum > maxLimit)
                    {
                        this.RegisterMessage(module, maxLimit);
                    }
                }
            }
        }

        /// <summary>
        /// Registers error message.
        /// </summary>
        /// <param name="module">Module/FLM4/FDCIO/FAPC.</param>
        /// <param name="capacity">capacity to display in error message</param>
        public void RegisterMessage(Node module, int capacity)
        {
            // The displayed name is built from the Category, DeviceType and Type aspects of the
            // module.
            var moduleName = this._productNameHandler.GetNameByAspects(module, "Category", "DeviceType", "Type");
            var errorMessage = string.Format(Resources.DedicationMaximumReachedPrimary, moduleName, capacity, FireModelDefinitions.Vde0833NormName);
            // The error is attached to the module under this rule's key, which is the key
            // UnRegisterMessage removes.
            this._modelErrorRegister.Register(module, null, this.Flm4ConProductLimitError, errorMessage, ErrorTypes.Structural);
        }

        /// <summary>
        /// For message removal.
        /// </summary>
        /// <param name="module">Module/FLM4/FDCIO/FAPC.</param>
        public void UnRegisterMessage(Node module)
        {
            this._modelErrorRegister.Unregister(module, this.Flm4ConProductLimitError);
        }
    }
}
