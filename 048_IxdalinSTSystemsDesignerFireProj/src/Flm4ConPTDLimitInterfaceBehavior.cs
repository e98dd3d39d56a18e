/*
 * Applies the same module device-count limit as the other Flm4Con limit behaviors, here to devices
 * on the PTD limit interface. The constructor subscribes to country and Count changes and resolves
 * the interface id and error key. Connect, disconnect and property callbacks each delegate to
 * Flm4ConVdeLimitsBase, which sums Count across the module's connected nodes.
 */
using JetBrains.Annotations;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using Ixdalin.ST.SystemsDesigner.Common.Model;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    [RuleIdentifier("Flm4ConPTDLimitInterfaceBehavior")]
    public class Flm4ConPTDLimitInterfaceBehavior : Flm4ConVdeLimitsBase,
        IRuntimeService, IRuntimeInterfaceBehavior, IRuntimeInterfaceDisconnectingBehavior,
        IRuntimeChangePropertyObserver
    {
        private readonly IRuntimeHelper _runtimeHelper;
        private readonly IModelErrorRegister _modelErrorRegister;
        private readonly IModelHelper _modelHelper;
        private readonly ILocalizedRules _localizedRules;
        private readonly IProductNameHander _productNameHandler;

        public Flm4ConPTDLimitInterfaceBehavior(IRuntimeHelper runtimeHelper,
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
            // A country change rechecks every child connected on this interface, using the new
            // value directly instead of reading it back from the root.
            runtimeChangeController.SubscribePropertyChanged("ProjectCountry", this);
            // A Count change triggers a recheck only when the changed node is rooted and itself
            // connected on this interface.
            runtimeChangeController.SubscribePropertyChanged("Count", this);
            // The interface id is resolved by name once, at construction.
            this.InterfaceId = this._modelHelper.GetInterfaceIdByName(FireModelDefinitions.Flm4ConPTDLimitInterface);
            // Unregistering under this key before each check means a fixed overload leaves no
            // stale message.
            this.Flm4ConProductLimitError = "Flm4ConPTDLimitInterfaceBehavior";
        }

        public bool SatisfyBacklog([NotNull] Node node, [NotNull] InterfaceInfo interfaceInfo, [NotNull] SearchContext context)
        {
            // The result does not depend on the limit, so an overload is reported as an error and
            // never blocks the connection.
            return this.SatisfyBacklogBase(node, interfaceInfo, context);
        }

        public void Disconnected([NotNull] Node node, [NotNull] InterfaceInfo interfaceInfo, [NotNull] Node host)
        {
            // The country comes from the runtime root reached through the disconnected node, and
            // the limit is checked on the host.
            this.DisconnectedBase(node, host);
        }

        public void PropertyChanged([NotNull] RuntimeChangeProperty change, [NotNull] SearchContext context)
        {
            this.PropertyChangeBase(change);
        }
    }
}
