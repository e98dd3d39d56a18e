/*
 * Creates directories, deletes files, returns file info and lists the subdirectories and files of
 * a path.
 */
namespace Ixdalin.Utilities
{
    public interface IFileSystem
    {
        void CreateDirectory(string path);

        void DeleteFile(string path);

        IFileInfo GetFileInfo(string path);

        string[] GetDirectories(string path);

        string[] GetFiles(string path);
    }
}
