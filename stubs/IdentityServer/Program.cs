// Stand-in for the identity server (JWT authority) of the ACE services and VALVOZA: see
// IdentityServerHost.cs for what it does and how it is started and configured.
namespace Stubs.IdentityServer;

internal static class Program
{
    private static void Main(string[] args) => IdentityServerHost.Create(args).Run();
}
