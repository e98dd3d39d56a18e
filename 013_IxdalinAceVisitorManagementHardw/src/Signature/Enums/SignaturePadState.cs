namespace Ixdalin.Ace.VisitorManagement.Signature.Enums
{
    /// <summary>
    /// States of a signature pad, sent to the browser through the signature hub.
    /// </summary>
    public enum SignaturePadState
    {
        None,
        Connected,
        Signing,
        SignFinished,
        Error,
        Disconnected,
        NotFound,
        NotExist
    }
}
