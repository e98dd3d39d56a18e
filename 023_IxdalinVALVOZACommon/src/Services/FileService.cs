using System.Collections.Immutable;

namespace Ixdalin.VALVOZA.Common.Services;

/// <summary>
/// The file system access of the backups: files are written to a folder that is created when
/// missing, and listed by extension (e.g. ".mbkp").
/// </summary>
internal sealed class FileService : IFileService
{
    public string GetFileName(string filePath) => Path.GetFileName(filePath);

    public bool ExistsPath(string path) => Directory.Exists(path);

    public async Task SaveAsync(byte[] data, string path, string fileName, CancellationToken cancellationToken)
    {
        Directory.CreateDirectory(path);
        await File.WriteAllBytesAsync(Path.Combine(path, fileName), data, cancellationToken);
    }

    public void Delete(string filePath) => File.Delete(filePath);

    public IReadOnlyList<string> GetFilesFromPath(string path, string extension)
        => Directory.Exists(path) ? Directory.GetFiles(path, "*" + extension) : [];

    public Stream GetFileStream(string filePath) => File.OpenRead(filePath);

    public async Task<ImmutableArray<byte>> GetFileContentAsync(string filePath, CancellationToken cancellationToken)
        => [.. await File.ReadAllBytesAsync(filePath, cancellationToken)];
}
