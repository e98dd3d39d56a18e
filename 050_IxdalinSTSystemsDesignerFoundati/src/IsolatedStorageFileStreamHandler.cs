/*
 * Opens a file in isolated storage and owns both the stream and the store, disposing the stream
 * first and then the store.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp
{
    public sealed class IsolatedStorageFileStreamHandler : IStreamHandler, IDisposable
    {
        private readonly IsolatedStorageFile _isolatedStorage;
        private readonly Stream _stream;

        public IsolatedStorageFileStreamHandler(string name, FileMode fileMode, FileAccess fileAccess, IsolatedStorageFile isolatedStorage)
        {
            _isolatedStorage = isolatedStorage;
            // FileShare.ReadWrite lets other handles read and write the same file while this one
            // is open. If opening throws, the store is not disposed here.
            _stream = new IsolatedStorageFileStream(name, fileMode, fileAccess, FileShare.ReadWrite, _isolatedStorage);
        }

        public Stream Stream
        {
            get
            {
                return _stream;
            }
        }

        public void Dispose()
        {
            _stream.Dispose();
            _isolatedStorage.Dispose();
        }
    }
}
