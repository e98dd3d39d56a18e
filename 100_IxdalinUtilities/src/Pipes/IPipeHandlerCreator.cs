/*
 * Creates server pipe ends, and client ends from command-line IDs.
 */
namespace Ixdalin.Utilities.Pipes
{
    public interface IPipeHandlerCreator
    {
        IPipeReader CreateServerReader();

        IPipeWriter CreateServerWriter();

        bool TryCreatePipeClientsFromCommandLine(out IPipeWriter pipeClientWriter, out IPipeReader pipeClientreader);
    }
}
