using System;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Export
{
    /// <summary>
    /// Abstraction for data source for data export
    /// </summary>
    public interface IExportSourceProvider : IDisposable
    {
        /// <summary>
        /// Starts data write
        /// </summary>
        void Write();

        /// <summary>
        /// Reads data from source to specified buffer
        /// </summary>
        /// <param name="buffer">Buffer where data should be read to</param>
        /// <param name="offset">Offset where data should be read from</param>
        /// <param name="count">Buffer length from the offset to read</param>
        /// <returns>Count of bytes were read from data source</returns>
        int Read(byte[] buffer, int offset, int count);
    }
}
