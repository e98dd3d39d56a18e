// Stand-in for the VMS server's module life-cycle contract (the server host program that loads its
// modules is not part of this repository): the interface a module implements and the context the
// host passes on start and stop.
namespace Ixdalin.Vms.Service.Shared.Infrastructure.Services
{
    /// <summary>
    /// A server module; the host calls InitializeModule, then StartModule, and on its end StopModule
    /// and ShutdownModule.
    /// </summary>
    public interface IStartAware
    {
        void InitializeModule();

        void StartModule(StartContext context);

        void StopModule(StartContext context);

        void ShutdownModule();
    }

    /// <summary>
    /// Context of a start or stop.
    /// </summary>
    public class StartContext
    {
    }
}
