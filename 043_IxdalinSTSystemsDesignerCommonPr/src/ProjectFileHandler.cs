using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.IO.Packaging;
using System.Linq;

using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Projects.Imp
{
    /// <summary>
    /// Reads and writes project files as packages. A header part comes first, and the first domain
    /// handler that accepts the header reads the rest of the content.
    /// </summary>
    internal class ProjectFileHandler : IProjectFileHandler
    {
        public const string DocumentsFolder = "Ixdalin Safety Systems Designer";
        private const string HeaderFile = ".\\Header.json";

        private string _fileVersion;

        private IEnumerable<IDomainProjectHandler> _handlers;
        private IErrorRegistry _errors;
        private IStreamSerializer _serializer;

        private string _defaultFolder;

        /// <summary>
        /// Initializes a new instance of type <see cref="ProjectFileHandler"/>
        /// </summary>
        public ProjectFileHandler(IEnumerable<IDomainProjectHandler> handlers,
            IErrorRegistry errors, IStreamSerializer serializer)
        {
            _handlers = handlers;
            _errors = errors;
            _serializer = serializer;
        }

        /// <see cref="IProjectFileHandler.ProjectFileExtension"/>
        
        public string ProjectFileExtension => FileExtension;

        public const string FileExtension = "ssdproj";

        /// <see cref="IProjectFileHandler.DefaultFolder"/>
        public string DefaultFolder
        {
            get
            {
                // Computed once and cached. If creating the folder fails, the error is registered
                // but the path is still cached and returned.
                if (_defaultFolder == null)
                {
                    _defaultFolder = Path.Combine(
                        Environment.GetFolderPath(
                            Environment.SpecialFolder.MyDocuments),
                        DocumentsFolder);
                    try
                    {
                        if (!Directory.Exists(_defaultFolder))
                        {
                            Directory.CreateDirectory(_defaultFolder);
                        }
                    }
                    catch (IOException e)
                    {
                        _errors.Register(
                            this,
                            TextResources.Resources.UnableToCreateDirectoryForProjects,
                            new object[] {
                                e,
                                _defaultFolder
                            },
                            ErrorTypes.Error, null, nameof(DefaultFolder));
                    }
                    catch (UnauthorizedAccessException e)
                    {
                        _errors.Register(
                            this,
                            TextResources.Resources.CurrentUserHasNoRightsToCreateDirectory,
                            new object[] {
                                e,
                                _defaultFolder
                            },
                            ErrorTypes.Error, null, nameof(DefaultFolder));
                    }
                }

                return _defaultFolder;
            }
        }

        /// <see cref="IProjectFileHandler.Load"/>
        
        public IDomainProjectHandler Load(string filePath)
        {
            return ExecuteSafely(() => LoadInternal(filePath), filePath, false);
        }

        /// <see cref="IProjectFileHandler.Save(string, IDomainProjectHandler)"/>
        
        public bool Save(string filePath, IDomainProjectHandler handler)
        {
            // Errors are reported with the opening wording, because false is passed for the save
            // flag.
            return ExecuteSafely(() => SaveInternal(filePath, handler), filePath, true);
        }

        /// <see cref="IProjectFileHandler.Duplicate"/>
        public bool Duplicate(string sourceFilePath, string destinationFilePath)
        {
            return ExecuteSafely(() => DuplicateInternal(sourceFilePath, destinationFilePath), sourceFilePath, false);
        }

        /// <see cref="IProjectFileHandler.Remove"/>
        public bool Remove(string filePath)
        {
            return ExecuteSafely(() => RemoveInternal(filePath), filePath, false);
        }

        /// <see cref="IProjectFileHandler.RenameFile"/>
        public string RenameFile(string filePath, string newFileName)
        {
            // The target path is built before ExecuteSafely, so a bad directory or name throws
            // here rather than being registered as an error.
            string newFilePath = GetRenamedFilePath(filePath, newFileName);
            // Returns the new path on success and null on any handled failure.
            return ExecuteSafely(() => RenameFileInternal(filePath, newFilePath), newFilePath, false);
        }

        /// <summary>
        /// Compares against the version of the last file loaded by this instance. It returns false
        /// when nothing has been loaded, but version is parsed first, so a malformed version throws
        /// even then.
        /// </summary>
        public bool IsFileOlderOrEqualThanVersion(string version, out string fileVersion)
        {
            fileVersion = _fileVersion;
            var current = new Version(version);
            if (_fileVersion == null) return false;
            // Example: a file version of "1.2" against a version of "1.10" gives true, because
            // System.Version compares parts as numbers.
            var file = new Version(_fileVersion);
            return file <= current;
        }

        #region Private members

        /// <summary>
        /// Tries to execute the passed action. Handles the possible exceptions and registers errors accordingly.
        /// If an error occurs, the return value is the default value of the type.
        /// </summary>
        /// <typeparam name="T">The expected type of the return value.</typeparam>
        /// <param name="action">The action to be invoked.</param>
        /// <returns>Outcome of the action or the default value if an error occured.</returns>
        private T ExecuteSafely<T>(Func<T> action, string filePath, bool save)
        {
            // The specific catches must stay ahead of IOException. FileNotFound,
            // DirectoryNotFound, FileFormat and FileAlreadyExists all derive from it and would
            // otherwise get the generic message.
            try
            {
                return action();
            }
            catch (LocalizedException ex)
            {
                RegisterError(ex.Message, filePath, save, ex);
            }
            catch (StreamSerializerException ex)
            {
                RegisterError(TextResources.Resources.ProjectFileStructureIsCorrupted, filePath, save, ex);
            }
            catch (FileNotFoundException ex)
            {
                RegisterError(
                    string.Format(CultureInfo.CurrentCulture, TextResources.Resources.FileCannotBeFoundErrorMessage, filePath),
                    filePath,
                    save,
                    ex);
            }
            catch (DirectoryNotFoundException ex)
            {
                RegisterError(
                    string.Format(CultureInfo.CurrentCulture, TextResources.Resources.FileCannotBeFoundErrorMessage, filePath),
                    filePath,
                    save,
                    ex);
            }
            catch (FileAlreadyExistsException ex)
            {
                RegisterError(
                    string.Format(CultureInfo.CurrentCulture, TextResources.Resources.FileAlreadyExistsExceptionMessage, filePath),
                    filePath,
                    save,
                    ex);
            }
            catch (FileFormatException ex)
            {
                RegisterError(TextResources.Resources.ProjectFileStructureIsCorrupted, filePath, save, ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                RegisterError(TextResources.Resources.ProjectFileUnauthorizedAccess, filePath, save, ex);
            }
            catch (IOException ex)
            {
                RegisterError(TextResources.Resources.FileOperationError, filePath, save, ex);
            }

            // Any exception type not listed above propagates to the caller.
            return default(T);
        }

        /// <summary>
        /// Registers a file load/save error in the common localized format to the <see cref="IErrorRegistry"/>
        /// </summary>
        /// <param name="message">The message of the exception.</param>
        /// <param name="filePath">The path of the file that triggered the error.</param>
        /// <param name="save">Whether the error occurred while saving.</param>
        private void RegisterError(string message, string filePath, bool save, Exception e)
        {
            // The fileName and errorMessage values are computed but never passed to the registry;
            // only the message and the full path are.
            var fileName = Path.GetFileName(filePath);

            string formatString = save ?
                TextResources.Resources.ErrorWhileSavingFile :
                TextResources.Resources.ErrorWhileOpeningFile;

            string errorMessage = string.Format(CultureInfo.CurrentCulture, formatString, fileName);

            _errors.Register(
                this,
                message,
                new object[] {
                    e,
                    filePath,
                },
                ErrorTypes.Error, null, nameof(RegisterError));
        }

        /// <summary>
        /// Saves the project into the file after writing the data by the help of the appropriate serializers
        /// </summary>
        /// <remarks>
        /// First saves the project header then passes a stream factory to <see cref="IDomainProjectHandler"/>
        /// to write the content of the project
        /// </remarks>
        /// <param name="filePath">The path of the file to save to.</param>
        /// <param name="handler">The domain project handler.</param>
        /// <returns>True</returns>
        
        private bool SaveInternal(string filePath, IDomainProjectHandler handler)
        {
            // OpenOrCreate keeps existing parts. Parts that are rewritten are deleted first in
            // GetStreamToWrite, while parts the handler no longer writes stay in the file.
            using (Package zip = Package.Open(filePath, FileMode.OpenOrCreate))
            {
                // The header is written and its stream disposed before the handler writes the
                // content parts.
                using (Stream fs = GetStreamToWrite(zip, HeaderFile))
                {
                    _serializer.Serialize(fs, handler.Header, true);
                }

                handler.SaveContent(s => GetStreamToWrite(zip, s));
            }

            return true;
        }

        private Stream GetStreamToWrite(Package zip, string name)
        {
            // CreatePartUri normalises the relative name into a package part URI, and the same
            // conversion is used for reading.
            Uri uriFromFileSystem = PackUriHelper.CreatePartUri(new Uri(name, UriKind.Relative));
            // CreatePart throws if the part already exists, so an existing part is deleted and
            // recreated.
            if (zip.PartExists(uriFromFileSystem))
            {
                zip.DeletePart(uriFromFileSystem);
            }

            return zip.CreatePart(uriFromFileSystem, string.Empty, CompressionOption.Fast).GetStream();
        }

        private Stream GetStreamToRead(Package zip, string name, string fileName)
        {
            Uri uriFromFileSystem = PackUriHelper.CreatePartUri(new Uri(name, UriKind.Relative));
            // A missing part means the file is not a valid project, so it is reported as a
            // corrupted structure rather than an I/O error.
            if (!zip.PartExists(uriFromFileSystem))
            {
                throw new LocalizedException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        TextResources.Resources.ProjectFileStructureIsCorrupted,
                        fileName));
            }

            return zip.GetPart(uriFromFileSystem).GetStream();
        }

        
        private IDomainProjectHandler LoadInternal(string filePath)
        {
            IDomainProjectHandler handler = null;
            var fileName = Path.GetFileName(filePath);

            // The handler must finish LoadContent while the package is still open, because the
            // stream factory it receives reads from this package.
            using (Package zip = Package.Open(filePath, FileMode.Open))
            {
                using (Stream header = GetStreamToRead(zip, HeaderFile, fileName))
                {
                    var projectHeader = _serializer.Deserialize<ProjectFileHeader>(header);
                    if (projectHeader == null)
                    {
                        throw new LocalizedException(
                            string.Format(
                                CultureInfo.CurrentCulture,
                                TextResources.Resources.ProjectFileStructureIsCorrupted,
                                fileName));
                    }

                    // Handler order decides which one wins when several can handle the same
                    // header.
                    handler = _handlers.FirstOrDefault(s => s.CanHandle(projectHeader));

                    // If no handlers can handle the header the project file is incompatible
                    if (handler == null)
                    {
                        throw new LocalizedException(
                            string.Format(
                                CultureInfo.CurrentCulture,
                                TextResources.Resources.ProjectFileIsIncompatible,
                                fileName));
                    }

                    // Pass a stream handler function to the handler to be able to read additional data from the zip that
                    // was not loaded during the header load
                    handler.LoadContent(s => GetStreamToRead(zip, s, fileName));

                    // The version is recorded only after the content has loaded, so a failed load
                    // leaves the previous value in place.
                    _fileVersion = projectHeader.FormatVersion;
                }
            }

            return handler;
        }

        /// <summary>
        /// Duplicates the project file
        /// </summary>
        /// <param name="sourceFilePath">The file to be duplicated.</param>
        /// <param name="destinationFilePath">The destination of the duplicated file.</param>
        /// <returns>True</returns>
        
        private bool DuplicateInternal(string sourceFilePath, string destinationFilePath)
        {
            // Overwrite is true, so an existing destination is replaced without warning, unlike
            // RenameFileInternal.
            File.Copy(sourceFilePath, destinationFilePath, true);

            return true;
        }

        /// <summary>
        /// Removes the project in the path of the project
        /// </summary>
        /// <param name="filePath">The file to remove.</param>
        /// <returns>True</returns>
        
        private bool RemoveInternal(string filePath)
        {
            File.Delete(filePath);
            return true;
        }

        /// <summary>
        /// Gets the path of the renamed file
        /// </summary>
        /// <param name="filePath">The path of the file to rename.</param>
        /// <param name="newFileName">New file name.</param>
        /// <returns>New file path</returns>
        private string GetRenamedFilePath(string filePath, string newFileName)
        {
            // The extension is always appended. Example: "C:\p\a.ssdproj" with "b" becomes
            // "C:\p\b.ssdproj".
            return Path.Combine(Path.GetDirectoryName(filePath), newFileName + '.' + ProjectFileExtension);
        }

        /// <summary>
        /// Renames the file
        /// </summary>
        /// <param name="filePath">The path of the file to rename</param>
        /// <param name="newFilePath">New file path</param>
        /// <returns>New file path</returns>
        private string RenameFileInternal(string filePath, string newFilePath)
        {
            // The check is needed so the error is reported as "already exists" rather than as a
            // generic IOException from File.Move.
            if (File.Exists(newFilePath))
            {
                throw new FileAlreadyExistsException(newFilePath);
            }

            File.Move(filePath, newFilePath);

            return newFilePath;
        }

        #endregion        
    }
}
