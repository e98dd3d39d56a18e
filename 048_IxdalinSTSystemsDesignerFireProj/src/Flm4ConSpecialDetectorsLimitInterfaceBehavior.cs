/*
 * Reports when devices on the special-detectors limit interface exceed their module's capacity.
 * Construction wires the interface id, the error key and the two property subscriptions, and the
 * callbacks hand off to Flm4ConVdeLimitsBase. The limit is checked only when the localized rule
 * "Vde0833_Dedication" is valid for the project country.
 */
using JetBrains.Annotations;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using Ixdalin.ST.SystemsDesigner.Common.Model;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    [RuleIdentifier("Flm4ConSpecialDetectorsLimitInterfaceBehavior")]
    public class Flm4ConSpecialDetectorsLimitInterfaceBehavior : Flm4ConVdeLimitsBase,
        IRuntimeService, IRuntimeInterfaceBehavior, IRuntimeInterfaceDisconnectingBehavior,
        IRuntimeChangePropertyObserver
    {
        private readonly IRuntimeHelper _runtimeHelper;
        private readonly IModelErrorRegister _modelErrorRegister;
        private readonly IModelHelper _modelHelper;
        private readonly ILocalizedRules _localizedRules;
        private readonly IProductNameHander _productNameHandler;

        public Flm4ConSpecialDetectorsLimitInterfaceBehavior(IRuntimeHelper runtimeHelper,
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
            runtimeChangeController.SubscribePropertyChanged("ProjectCountry", this);
            runtimeChangeController.SubscribePropertyChanged("Count", this);
            // Multiplicity on this interface serves as the capacity. For example, connected Counts
            // of 4, 5 and 3 sum to 12, which exceeds a Multiplicity of 10, so an error citing
            // capacity 10 is registered. A sum of exactly 10 passes, because the comparison is
            // strictly greater.
            this.InterfaceId = this._modelHelper.GetInterfaceIdByName(FireModelDefinitions.Flm4ConSpecialDetectorsLimitInterface);
            // The same module can carry one error from each limit behavior at once, because each
            // behavior uses its own key.
            this.Flm4ConProductLimitError = "Flm4ConSpecialDetectorsLimitInterfaceBehavior";
        }

        public bool SatisfyBacklog([NotNull] Node node, [NotNull] InterfaceInfo interfaceInfo, [NotNull] SearchContext context)
        {
            // For a node that is not rooted, no connection or check happens, but true is still
            // returned.
            return this.SatisfyBacklogBase(node, interfaceInfo, context);
        }

        public void Disconnected([NotNull] Node node, [NotNull] InterfaceInfo interfaceInfo, [NotNull] Node host)
        {
            // Ignores interfaceInfo and recomputes the host's total without the removed node.
            this.DisconnectedBase(node, host);
        }

        public void PropertyChanged([NotNull] RuntimeChangeProperty change, [NotNull] SearchContext context)
        {
            // Ignores context. Only the "ProjectCountry" and "Count" properties lead to a recheck.
            this.PropertyChangeBase(change);
        }
    }
}
