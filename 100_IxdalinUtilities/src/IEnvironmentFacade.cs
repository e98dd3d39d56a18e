/*
 * Environment operations behind an interface: file lookup, process listing and starting, an
 * exclamation sound, task running, starting a child process connected through a pipe pair, and
 * named mutex creation.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Ixdalin.Utilities.Facades;
using Ixdalin.Utilities.Pipes;

namespace Ixdalin.Utilities
{
    public interface IEnvironmentFacade
    {
        IFileInfo GetFileInfo(string fullPath);

        bool FileExists(string path);

        void PlayExclamation();

        IProcess[] GetProcesses();

        IProcess Start(ProcessStartInfo startInfo);

        Task RunTaskAsync(Action action);

        IProcess StartPipeClientProcess(string executablePath, IPipeWriter serverToClientPipe, IPipeReader clientToServerPipe);

        IMutex CreateMutex(bool initiallyOwned, string name);
    }
}
