/*
 * Process operations: identity, exit state, processor affinity, timed wait for exit, and kill.
 */
using System;

namespace Ixdalin.Utilities
{
    public interface IProcess : IDisposable
    {
        int Id { get; }

        string ProcessName { get; }

        bool HasExited { get; }

        int ExitCode { get; }

        int ProcessorAffinity { get; set; }

        bool WaitForExit(int milliseconds);

        void Kill();
    }
}
