// Stand-in for Firebase Cloud Messaging (push to phones): see FirebaseMessagingHost.cs.
namespace Stubs.FirebaseMessaging;

internal static class Program
{
    private static void Main(string[] args) => FirebaseMessagingHost.Create(args).Run();
}
