/*
 * Carries ResponseTime, a settable DateTime, for a Valvoza backend online message.
 */
using System;

namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Valvoza
{
    public interface IValvozaBackendOnlineResponse : IRequest
    {
        DateTime ResponseTime { get; set; }
    }
}
