/*
 * Declares signature pad operations that each return a ResultModel; all but Availability take a
 * connection id to pick the session.
 */
using System;
using Ixdalin.Ace.PeripheralDeviceAddon.Common.Models;
using Ixdalin.Ace.PeripheralDeviceAddon.Signature.Enums;

namespace Ixdalin.Ace.PeripheralDeviceAddon.Interfaces;

public interface ISignatureService
{
    ResultModel Availability();
    /// <summary>
    /// The three callbacks deliver pad state changes, sign results and error text separately.
    /// </summary>
    ResultModel Connect(string connectionId, Action<SignaturePadState> onStateChanged, Action<string> onSignResult, Action<string> onErrorResult);
    ResultModel Start(string connectionId);
    ResultModel Disconnect(string connectionId);
}
