using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.VALVOZA.Common.Services;

/// <summary>
/// Provides functionality for managing files and directories on the filesystem.
/// </summary>
public interface IFileService
{
    /// <summary>
    /// Gets the file name from a specified file path.
    /// </summary>
    /// <param name="filePath">The full path of the file.</param>
    string GetFileName(string filePath);

    /// <summary>
    /// Checks whether the specified path exists.
    /// </summary>
    /// <param name="path">The path to check.</param>
    /// <returns><c>true</c> if the path exists; otherwise, <c>false</c>.</returns>
    bool ExistsPath(string path);

    /// <summary>
    /// Saves a file asynchronously to a specified path.
    /// </summary>
    /// <param name="data">The byte array data to save.</param>
    /// <param name="path">The path where the file will be saved.</param>
    /// <param name="fileName">The name of the file to save.</param>
    /// <param name="cancellationToken">A token to monitor for cancellation requests.</param>
    /// <returns>A task that represents the asynchronous save operation.</returns>
    Task SaveAsync(byte[] data, string path, string fileName, CancellationToken cancellationToken);

    /// <summary>
    /// Deletes a file at the specified path.
    /// </summary>
    /// <param name="filePath">The file path to delete.</param>
    void Delete(string filePath);

    /// <summary>
    /// Gets a list of files from a specified path with a given extension.
    /// </summary>
    /// <param name="path">The directory path to search.</param>
    /// <param name="extension">The file extension to filter by.</param>
    /// <returns>A read-only list of file paths.</returns>
    IReadOnlyList<string> GetFilesFromPath(string path, string extension);

    /// <summary>
    /// Gets the stream of a file at the specified path.
    /// </summary>
    /// <param name="filePath">The path of the file.</param>
    /// <returns>A stream of the file's content.</returns>
    Stream GetFileStream(string filePath);

    /// <summary>
    /// Asynchronously reads the entire content of a file into an immutable array of bytes.
    /// </summary>
    /// <param name="filePath">The file path of the file to be read.</param>
    /// <param name="cancellationToken">A token for monitoring cancellation requests.</param>
    /// <returns>
    /// A task containing an immutable array of bytes that represents the content of the file.
    /// </returns>
    Task<ImmutableArray<byte>> GetFileContentAsync(string filePath, CancellationToken cancellationToken);
}
