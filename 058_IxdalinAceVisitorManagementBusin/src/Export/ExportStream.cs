using System;
using System.IO;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Export
{
    /// <summary>
    /// Read-only, forward-only stream over an export provider. Length and seeking are unsupported,
    /// so consumers read until Read returns 0.
    /// </summary>
    public class ExportStream : Stream
    {
        private readonly IExportSourceProvider _exportSourceProvider;
        private bool _disposed;
        private bool _firstRead = true;

        public ExportStream(IExportSourceProvider exportSourceProvider)
        {
            _exportSourceProvider = exportSourceProvider ?? throw new ArgumentNullException(nameof(exportSourceProvider));
        }

        public override bool CanRead => true;

        public override bool CanSeek => false;

        public override bool CanWrite => false;

        public override long Length => throw new NotSupportedException();

        public override long Position { get => 0; set => throw new NotSupportedException(); }

        public override void Flush()
        {
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            // The export starts lazily on the first Read, so creating the stream runs no query.
            if (_firstRead)
            {
                _firstRead = false;
                _exportSourceProvider.Write();
            }
            return _exportSourceProvider.Read(buffer, offset, count);
        }

        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();

        public override void SetLength(long value) => throw new NotSupportedException();

        public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();

        /// <summary>
        /// Disposing the stream disposes the provider, which cancels a running export.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _exportSourceProvider.Dispose();
                    _disposed = true;
                }
            }
            base.Dispose(disposing);
        }
    }
}
