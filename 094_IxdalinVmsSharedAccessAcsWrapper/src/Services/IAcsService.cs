/*
 * Services receive the internal proxy through Init, and a factory builds a registry of them; both
 * are disposable.
 */
using System;

using Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Proxy;
using Ixdalin.Vms.Shared.Subsystem.Contracts;

namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Services
{
    internal interface IAcsService : IDisposable
    {
        void Init(IAcsProxyInternal acsProxy);
    }

    internal interface IAcsServiceFactory
    {
        ISubsystemServiceRegistry<IAcsService> CreateServices();
    }
}
