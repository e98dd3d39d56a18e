/*
 * Reads one message as a list of lines.
 */
using System;
using System.Collections.Generic;

namespace Ixdalin.Utilities.Pipes
{
    public interface IPipeReader : IDisposable
    {
        IList<string> ReadLines();
    }
}
