/*
 * Enforces a per-module limit on devices attached through the MCP limit interface by giving the
 * shared Flm4ConVdeLimitsBase logic its interface id and error key. The runtime callbacks forward
 * to that base logic, and each one re-sums the Count values on the affected module to register or
 * clear a single structural error.
 */
using JetBrains.Annotations;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using Ixdalin.ST.SystemsDesigner.Common.Model;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    [RuleIdentifier("Flm4ConPMCPLimitInterfaceBehavior")]
    public class Flm4ConMCPLimitInterfaceBehavior : Flm4ConVdeLimitsBase,
        IRuntimeService, IRuntimeInterfaceBehavior, IRuntimeInterfaceDisconnectingBehavior,
        IRuntimeChangePropertyObserver
    {
        private readonly IRuntimeHelper _runtimeHelper;
        private readonly IModelErrorRegister _modelErrorRegister;
        private readonly IModelHelper _modelHelper;
        private readonly ILocalizedRules _localizedRules;
        private readonly IProductNameHander _productNameHandler;

        public Flm4ConMCPLimitInterfaceBehavior(IRuntimeHelper runtimeHelper,
            IModelErrorRegister modelErrorRegister, IModelHelper modelHelper,
            IRuntimeChangeController runtimeChangeController, IProductNameHander productNameHandler,
            ILocalizedRules localizedRules)
            : base(runtimeHelper, modelErrorRegister,
                modelHelper, runtimeChangeController, productNameHandler, localizedRules)
        {
            ArgumentChecker.ThrowIfNullFast(modelHelper);
            ArgumentChecker.ThrowIfNullFast(runtimeChangeController);
            this._runtimeHelper = runtimeHelper;
            this._modelErrorRegister = modelErrorRegister;
            this._modelHelper = modelHelper;
            this._productNameHandler = productNameHandler;
            this._localizedRules = localizedRules;
            // The limit depends on the project country and on each device's Count, and
            // PropertyChangeBase acts only on these two property ids.
            runtimeChangeController.SubscribePropertyChanged("ProjectCountry", this);
            runtimeChangeController.SubscribePropertyChanged("Count", this);
            // Every connection lookup in the base logic filters on this id, so it decides which
            // devices count toward this limit.
            this.InterfaceId = this._modelHelper.GetInterfaceIdByName(FireModelDefinitions.Flm4ConMCPLimitInterface);
            // This string is the key for both registering and unregistering the error, so this
            // behavior clears only its own message on a module.
            this.Flm4ConProductLimitError = "Flm4ConMCPLimitInterfaceBehavior";
        }

        public bool SatisfyBacklog([NotNull] Node node, [NotNull] InterfaceInfo interfaceInfo, [NotNull] SearchContext context)
        {
            // Always returns true. For a rooted node, it connects the node to the first scoped
            // parent that has this interface and then rechecks that module.
            return this.SatisfyBacklogBase(node, interfaceInfo, context);
        }

        public void Disconnected([NotNull] Node node, [NotNull] InterfaceInfo interfaceInfo, [NotNull] Node host)
        {
            // Rechecks the former host so that a lower total removes the error.
            this.DisconnectedBase(node, host);
        }

        public void PropertyChanged([NotNull] RuntimeChangeProperty change, [NotNull] SearchContext context)
        {
            // The search context is not passed on.
            this.PropertyChangeBase(change);
        }
    }
}
