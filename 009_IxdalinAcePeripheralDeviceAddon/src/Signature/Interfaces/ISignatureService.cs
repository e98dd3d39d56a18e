using Ixdalin.Ace.PeripheralDeviceAddon.Common.Models;
using Ixdalin.Ace.PeripheralDeviceAddon.Signature.Enums;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Signature.Interfaces;

/// <summary>
/// A signature pad used by one client at a time, keyed by its connection id: Connect registers the callbacks,
/// Start begins a signature, Disconnect releases the pad.
/// </summary>
public interface ISignatureService
{
    ResultModel Availability();

    ResultModel Connect(string connectionId, Action<SignaturePadState> stateChangedCallback,
        Action<string> resultCallback, Action<string> errorCallback);

    ResultModel Start(string connectionId);

    ResultModel Disconnect(string connectionId);
}

/// <summary>
/// Lets each implementation be registered and resolved on its own.
/// </summary>
public interface ISignatureService<T> : ISignatureService
{
}
