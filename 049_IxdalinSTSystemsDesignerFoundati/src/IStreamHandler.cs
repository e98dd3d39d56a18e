using System;
using System.IO;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Wrapper interface to a stream
    /// </summary>
    public interface IStreamHandler : IDisposable
    {
        /// <summary>
        /// Gets the stream to be accessed
        /// </summary>
        Stream Stream { get; }
    }
}
