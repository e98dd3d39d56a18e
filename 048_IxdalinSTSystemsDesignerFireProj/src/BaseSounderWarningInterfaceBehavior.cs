/*
 * Attaches a rooted base sounder node to its model parent and keeps one warning on it up to date.
 * Both connecting (SatisfyBacklog) and disconnecting (Disconnected) go through CheckLimits, which
 * first clears the warning keyed by _addressableBaseSounderWarning and then registers it again if
 * either accessory rule fires. Each rule compares the CTN of the first product offered on a cover
 * or strobe interface with the nodes attached on the matching white or red signalling base
 * accessory interface. The four interface ids are resolved by name once in the constructor and
 * then read by the checks as keys into Node.Connections.
 */
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// The behavior of Base Sounder Warning interface.
    /// </summary>
    public class BaseSounderWarningInterfaceBehavior : IRuntimeInterfaceBehavior, IRuntimeInterfaceDisconnectingBehavior
    {
        private readonly IRuntimeHelper _runtimeHelper;
        private readonly IModelErrorRegister _modelErrorRegister;
        private readonly IModelHelper _modelHelper;
        private readonly int _signallingBaseWhiteAccessoryInterfaceId;
        private readonly int _BaseSounderWarningWhiteCoverInterfaceId;
        private readonly int _BaseSounderWarningStrobeInterfaceId;
        private readonly int _signallingBaseRedAccessoryInterfaceId;

        /// <summary>
        /// Error key passed to both Register and Unregister, so the two calls must use this same
        /// string for a raised warning to be cleared later.
        /// </summary>
        private readonly string _addressableBaseSounderWarning = "AddressableBaseSounderWarning";

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseSounderWarningInterfaceBehavior"/> class.
        /// </summary>
        /// <param name="runtimeHelper">Implementation of <see cref="IRuntimeHelper"/>.</param>
        /// <param name="modelErrorRegister">The error register implementation.</param>
        /// <param name="modelHelper">The helper that provides model information.</param>
        /// <param name="runtimeChangeController">The change controller implementation.</param>
        public BaseSounderWarningInterfaceBehavior(IRuntimeHelper runtimeHelper, IModelErrorRegister modelErrorRegister, IModelHelper modelHelper, IRuntimeChangeController runtimeChangeController)
        {
            ArgumentChecker.ThrowIfNullFast(modelHelper);
            ArgumentChecker.ThrowIfNullFast(runtimeChangeController);

            _runtimeHelper = runtimeHelper;
            _modelErrorRegister = modelErrorRegister;
            _modelHelper = modelHelper;
            // Ids are looked up once here; HasWhiteCover and WithoutStrobe only compare them with
            // connection keys and never look them up again.
            _BaseSounderWarningWhiteCoverInterfaceId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.BaseSounderWarningWhCoverInterface);
            _signallingBaseWhiteAccessoryInterfaceId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.SignallingBaseWhiteAccessoryInterface);
            _BaseSounderWarningStrobeInterfaceId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.BaseSounderWarningStrobeInterface);
            _signallingBaseRedAccessoryInterfaceId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.SignallingBaseRedAccessoryInterface);
        }

        /// <inheritdoc />
        public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(context);
            ArgumentChecker.ThrowIfNullFast(interfaceInfo);

            // Unrooted nodes are left unconnected, yet the method still reports the backlog as
            // satisfied by returning true.
            if (node.IsRooted)
            {
                var parent = _modelHelper.GetParent(node);
                // Connects to the parent the model helper returns rather than searching for an
                // available host, then re-evaluates the warning with the new connection in place.
                _runtimeHelper.Connect(node, interfaceInfo, parent, context, -1);
                CheckLimits(node);
            }

            return true;
        }

        /// <inheritdoc />
        public void Disconnected(Node node, InterfaceInfo interfaceInfo, Node host)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(host);

            // Re-evaluates after a connection is removed, so the warning drops once the accessory
            // that triggered it is gone.
            CheckLimits(node);
        }

        private void CheckLimits(Node signallingDevice)
        {
            // Clearing first means a warning raised for an earlier state does not survive a change
            // that no longer triggers it.
            UnRegisterMessage(signallingDevice);
            if (HasWhiteCover(signallingDevice) || WithoutStrobe(signallingDevice))
            {
                RegisterMessage(signallingDevice);
            }
        }

        private bool HasWhiteCover(Node signallingDevice)
        {
            // Takes the first product listed on the white cover interface; when the node has no
            // such connection the default pair's Value is null and whiteCover stays null.
            var whiteCover = signallingDevice.Connections.FirstOrDefault(i => i.Key == _BaseSounderWarningWhiteCoverInterfaceId).Value?.InterfaceInfo.Products.First();
            var hasWhiteCover = signallingDevice.Connections.ContainsKey(_signallingBaseWhiteAccessoryInterfaceId);
            // True only if some node on the white accessory connection shares that product's CTN;
            // a missing connection yields false through the ?? fallback.
            var acc = signallingDevice.Connections.FirstOrDefault(c => c.Key == _signallingBaseWhiteAccessoryInterfaceId).Value?.Nodes.Any(p => whiteCover?.Ctn == p.ProductInfo.Ctn) ?? false;
            return hasWhiteCover && acc;
        }

        private bool WithoutStrobe(Node signallingDevice)
        {
            // Same lookup as HasWhiteCover but on the strobe interface; the variable names are
            // used as they stand.
            var whiteCover = signallingDevice.Connections.FirstOrDefault(i => i.Key == _BaseSounderWarningStrobeInterfaceId).Value?.InterfaceInfo.Products.First();
            var hasWhiteCover = signallingDevice.Connections.ContainsKey(_signallingBaseRedAccessoryInterfaceId);
            // The ! applies to the nullable result, so ?? true only matters when the red accessory
            // connection is absent, a case the ContainsKey check already rejects. Example: red
            // accessory nodes with CTNs A and B and a strobe product with CTN C make Any false,
            // acc true, and the warning is raised.
            var acc = !signallingDevice.Connections.FirstOrDefault(c => c.Key == _signallingBaseRedAccessoryInterfaceId).Value?.Nodes.Any(p => whiteCover?.Ctn == p.ProductInfo.Ctn) ?? true;
            return hasWhiteCover && acc;
        }

        private void RegisterMessage(Node signallingDevice)
        {
            var message = string.Format(Resources.AddressableBaseSounderWarning);

            // Registered as a constraint warning with no attribute name and no distribution
            // action.
            _modelErrorRegister.Register(
                signallingDevice,
                null,
                _addressableBaseSounderWarning,
                message,
                ErrorTypes.Constraint | ErrorTypes.Warning,
                null,
                DistributionActionTypes.None);
        }

        private void UnRegisterMessage(Node signallingDevice)
        {
            _modelErrorRegister.Unregister(signallingDevice, _addressableBaseSounderWarning);
        }
    }
}
