/*
 * File metadata and deletion: creation times, names, directory, existence and length in bytes.
 */
using System;

namespace Ixdalin.Utilities
{
    public interface IFileInfo
    {
        DateTime CreationTime { get; }

        DateTime CreationTimeUtc { get; }

        string FullName { get; }

        string Name { get; }

        bool Exists { get; }

        string DirectoryName { get; }

        long Length { get; }

        void Delete();
    }
}
