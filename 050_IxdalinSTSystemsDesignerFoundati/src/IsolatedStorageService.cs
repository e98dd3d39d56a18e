/*
 * Provides file operations backed by the isolated storage store scoped to the current user and
 * assembly. The constructor opens that store once. If permissions or the store itself fail, it
 * registers an external-fault error instead of throwing and leaves the store null. Create, Move
 * and Delete check through EnsureInitialized that the store exists. Storage exceptions from them
 * are rethrown as FileServiceException, so callers deal with one exception type.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Security;
using Ixdalin.ST.SystemsDesigner.Foundation.Imp.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp
{
    internal class IsolatedStorageService : IFileService
    {
        private IsolatedStorageFile _isolatedStorage;

        public IsolatedStorageService(IErrorRegistry errors)
        {
            try
            {
                // Left null if either catch below runs; later calls see this through
                // EnsureInitialized.
                _isolatedStorage = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null);
            }
            catch (SecurityException exception)
            {
                errors.Register(
                    this,
                    Resources.FileServiceFailedInsufficientPermissions,
                    exception,
                    ErrorTypes.ExternalFault);
            }
            catch (IsolatedStorageException exception)
            {
                errors.Register(
                    this,
                    Resources.FileServiceFailed,
                    exception,
                    ErrorTypes.ExternalFault);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public Stream Create(string name, FileMode fileMode, FileAccess fileAccess)
        {
            try
            {
                EnsureInitialized();
                // FileShare.ReadWrite lets other streams on the same file read and write while
                // this one is open.
                return new IsolatedStorageFileStream(name, fileMode, fileAccess, FileShare.ReadWrite, _isolatedStorage);
            }
            catch (IsolatedStorageException exception)
            {
                throw new FileServiceException("Failed to create File", exception);
            }
        }

        public IStreamHandler CreateStreamHandler(String name, FileMode fileMode, FileAccess fileAccess)
        {
            try
            {
                // Obtains a separate store instance for the handler rather than handing over the
                // shared field.
                IsolatedStorageFile isolatedStorage = IsolatedStorageFile.GetStore(
                    IsolatedStorageScope.User | IsolatedStorageScope.Assembly,
                    null,
                    null);
                // For a name such as "logs/a.txt" this yields "logs", which is created first so
                // the handler can open the file inside it.
                var directoryPath = Path.GetDirectoryName(name);
                if (directoryPath != null)
                {
                    _isolatedStorage.CreateDirectory(directoryPath);
                }
                return new IsolatedStorageFileStreamHandler(name, fileMode, fileAccess, isolatedStorage);
            }
            catch (IsolatedStorageException exception)
            {
                throw new FileServiceException("Failed to create File", exception);
            }
        }

        public void Move(string source, string destination)
        {
            ExecuteAction(() =>
            {
                _isolatedStorage.MoveFile(source, destination);
            });
        }

        public void Delete(string source)
        {
            ExecuteAction(() =>
            {
                // Checking existence first makes deleting an absent file a silent no-op.
                if (_isolatedStorage.FileExists(source))
                {
                    _isolatedStorage.DeleteFile(source);
                }
            });
        }

        /// <summary>
        /// Runs a store operation only once the store is known to exist, and wraps any
        /// IsolatedStorageException in a FileServiceException.
        /// </summary>
        private void ExecuteAction(Action action)
        {
            try
            {
                EnsureInitialized();
                action();
            }
            catch (IsolatedStorageException exception)
            {
                throw new FileServiceException("Failed to create File", exception);
            }
        }

        private void EnsureInitialized()
        {
            if (_isolatedStorage == null)
            {
                // Thrown here when construction failed to open the store, which was registered as
                // an error rather than thrown at that time.
                throw new FileServiceException("File Service is not initialized", null);
            }
        }

        private void Dispose(bool disposing)
        {
            // A call with disposing false does nothing; only the explicit Dispose path releases
            // the store.
            if (!disposing)
            {
                return;
            }

            if (_isolatedStorage != null)
            {
                _isolatedStorage.Dispose();
            }
        }
    }
}
