/*
 * Writes a list of lines as one message.
 */
using System;
using System.Collections.Generic;

namespace Ixdalin.Utilities.Pipes
{
    public interface IPipeWriter : IDisposable
    {
        void WriteLines(IList<string> lines);
    }
}
