using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Signature.Enums;
using System;

namespace Ixdalin.Ace.VisitorManagement.Interfaces
{
    /// <summary>
    /// A signature pad used by one client at a time, keyed by its connection id: Connect registers the callbacks
    /// (state, the signature as a base64 PNG, error), Start begins a signature, Disconnect releases the pad.
    /// </summary>
    public interface ISignatureService
    {
        ResultModel Availability();

        ResultModel Connect(string connectionId, Action<SignaturePadState> onStateChanged, Action<string> onSignResult, Action<string> onErrorResult);

        ResultModel Start(string connectionId);

        ResultModel Disconnect(string connectionId);
    }

    /// <summary>
    /// Lets each implementation be registered and resolved on its own.
    /// </summary>
    public interface ISignatureService<T> : ISignatureService
    {
    }
}
