/*
 * Holds the outcome of one call: a success flag, action, status, message and an untyped payload.
 * Only code in this assembly can create or fill it.
 */
using System;
using Vcs.RcpPlus;

namespace Ixdalin.RcpProxy
{
    public class RcpCallResponse
    {
        internal RcpCallResponse()
        {

        }

        public bool IsSuccess { get; internal set; }
        public RcpAction Action { get; internal set; }
        public RcpStatusCode Status { get; internal set; }
        public string Message { get; internal set; }
        public object Payload { get; internal set; }
    }
}
