// Stand-in for Vcs.RcpPlus.RcpCallback (the RCP+ client library is not served): receives a reply, an error
// or a message; obj is what the caller handed to sendRequest or subscribeMessageCallback.
namespace Vcs.RcpPlus
{
    public delegate void RcpCallback(object obj, RcpHeader hdr, RcpInputStream payload);
}
