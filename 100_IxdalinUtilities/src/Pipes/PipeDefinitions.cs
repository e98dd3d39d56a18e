/*
 * Command-line option names that carry the two anonymous pipe handle IDs to a child process.
 */
namespace Ixdalin.Utilities.Pipes
{
    public class PipeDefinitions
    {
        public const string ServerToClientPipeIdTag = "ServerToClientPipeId";

        public const string ClientToServerPipeIdTag = "ClientToServerPipeId";
    }
}
