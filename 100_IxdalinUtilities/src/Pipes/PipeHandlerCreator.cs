/*
 * Sets up a two-way channel to a child process from two anonymous pipes. The parent creates a
 * server writer and a server reader, and their client handle strings serve as pipe IDs.
 * StartPipeClientProcess puts both IDs on the child's command line and then closes the parent's
 * copies of the client handles. The child calls TryCreatePipeClientsFromCommandLine to open
 * matching client ends: a reader on the ServerToClientPipeId handle and a writer on the
 * ClientToServerPipeId handle. The interface members are implemented explicitly and forward to the
 * static methods of the same names.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using log4net;

namespace Ixdalin.Utilities.Pipes
{
    public class PipeHandlerCreator : IPipeHandlerCreator
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(AnonymousPipeImpl));

        public static IPipeReader CreateServerReader()
        {
            return CreateServer(PipeDirection.In);
        }

        IPipeWriter IPipeHandlerCreator.CreateServerWriter()
        {
            return CreateServerWriter();
        }

        IPipeReader IPipeHandlerCreator.CreateServerReader()
        {
            return CreateServerReader();
        }

        bool IPipeHandlerCreator.TryCreatePipeClientsFromCommandLine(out IPipeWriter pipeClientWriter, out IPipeReader pipeClientreader)
        {
            return TryCreatePipeClientsFromCommandLine(out pipeClientWriter, out pipeClientreader);
        }

        public static IPipeWriter CreateServerWriter()
        {
            return CreateServer(PipeDirection.Out);
        }

        public static IPipeReader CreateClientReader(string pipeId)
        {
            return CreateClient(PipeDirection.In, pipeId);
        }

        public static IPipeWriter CreateClinetWriter(string pipeId)
        {
            return CreateClient(PipeDirection.Out, pipeId);
        }

        public static IProcess StartPipeClientProcess(IEnvironmentFacade environmentFacade, string executablePath, IPipeWriter serverToClientPipe, IPipeReader clientToServerPipe)
        {
            // Both pipes must be AnonymousPipeImpl instances from CreateServerReader and
            // CreateServerWriter. Any other IPipeReader or IPipeWriter makes these casts throw
            // InvalidCastException.
            var anonymousPipeImpl = (AnonymousPipeImpl)clientToServerPipe;
            var anonymousPipeImpl2 = (AnonymousPipeImpl)serverToClientPipe;
            // With shell execution off, the child inherits the inheritable pipe handles. The
            // arguments read " /ServerToClientPipeId=<id> /ClientToServerPipeId=<id>", where each
            // id is a client handle string.
            var startInfo = new ProcessStartInfo
            {
                FileName = executablePath,
                Arguments = " /" + PipeDefinitions.ServerToClientPipeIdTag + "=" + anonymousPipeImpl2.PipeId + " /" + PipeDefinitions.ClientToServerPipeIdTag + "=" + anonymousPipeImpl.PipeId,
                UseShellExecute = false
            };
            var process = environmentFacade.Start(startInfo);
            // When no process starts, the method returns before closing the local client handles,
            // so both stay open in this process.
            if (process == null)
            {
                return null;
            }

            // This must come after Start, because the child has to inherit the handles before this
            // side closes its copies.
            anonymousPipeImpl.DisposeLocalCopyOfClientHandle();
            anonymousPipeImpl2.DisposeLocalCopyOfClientHandle();
            return process;
        }

        public static bool TryCreatePipeClientsFromCommandLine(out IPipeWriter pipeClientWriter, out IPipeReader pipeClientreader)
        {
            var environmentCommandLineArgs = Environment.GetCommandLineArgs();
            var cmdLineArguments = new CmdLineArguments(environmentCommandLineArgs);
            pipeClientWriter = null;
            pipeClientreader = null;
            // Looks up Options by the tag names. How the arguments are split into options is
            // defined by CmdLineArguments.
            if (cmdLineArguments.Options.TryGetValue(PipeDefinitions.ClientToServerPipeIdTag, out var clientToServerPipeId))
            {
                // The client writes to the pipe whose server end reads; that pipe is named by
                // ClientToServerPipeId.
                pipeClientWriter = CreateClinetWriter(clientToServerPipeId);
            }
            else
            {
                return false;
            }

            if (cmdLineArguments.Options.TryGetValue(PipeDefinitions.ServerToClientPipeIdTag, out var serverToClientPipeId))
            {
                pipeClientreader = CreateClientReader(serverToClientPipeId);
            }
            else
            {
                // Both out parameters are null whenever false is returned.
                pipeClientWriter = null;
                return false;
            }

            return true;
        }

        public static bool ValidatePipeClientsFromCommandLine()
        {
            var environmentCommandLineArgs = Environment.GetCommandLineArgs();
            var cmdLineArguments = new CmdLineArguments(environmentCommandLineArgs);
            // Checks for both IDs without opening any pipe handle, so it can run before
            // TryCreatePipeClientsFromCommandLine.
            if (!cmdLineArguments.Options.TryGetValue(PipeDefinitions.ClientToServerPipeIdTag, out _))
            {
                return false;
            }

            if (!cmdLineArguments.Options.TryGetValue(PipeDefinitions.ServerToClientPipeIdTag, out _))
            {
                return false;
            }

            return true;
        }

        private static AnonymousPipeImpl CreateServer(PipeDirection direction)
        {
            // The handle is inheritable so that the child started by StartPipeClientProcess can
            // use the client handle. direction is the server's side; the client opens the opposite
            // direction.
            var anonymousPipeServerStream = new AnonymousPipeServerStream(direction, HandleInheritability.Inheritable);
            return new AnonymousPipeImpl(anonymousPipeServerStream, anonymousPipeServerStream.GetClientHandleAsString());
        }

        private static AnonymousPipeImpl CreateClient(PipeDirection direction, string pipeId)
        {
            // The handle string both opens the client end and becomes its PipeId for logging.
            return new AnonymousPipeImpl(new AnonymousPipeClientStream(direction, pipeId), pipeId);
        }
    }
}
