/*
 * Reads and writes a file's entire contents as bytes.
 */
namespace Ixdalin.Utilities
{
    public interface IFileAccess
    {
        byte[] ReadAllBytesFromFile(string path);

        void WriteAllBytesToFile(string path, byte[] data);
    }
}
