/*
 * Static helpers for file system tasks: gzip compression and decompression through a shared copy
 * loop, byte-by-byte file comparison, pattern-based listing and deletion, retried directory
 * deletion, and path rewriting. DeleteFiles builds on GetFileList and a private FileDeleter that
 * retries each file. It gathers every per-file failure into one DirectoryAccessException instead
 * of stopping at the first. Listing errors are also wrapped in DirectoryAccessException.
 */
using Ixdalin.Infrastructure.ArgumentGuard;
using System;
using System.Collections.Generic;
using System.IO;

namespace Ixdalin.Utilities
{
    public static class FileUtility
    {
        public static string ExecutingAssemblyDirectory
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        /// <summary>
        /// Writes fileName plus ".gz" beside the source and overwrites any existing file of that
        /// name; the source file is kept.
        /// </summary>
        public static void CompressFile(string fileName)
        {
            using (FileStream sourceFile = File.Open(fileName, FileMode.Open))
            using (FileStream destFile = File.Create(fileName + ".gz"))
            using (System.IO.Compression.GZipStream compressionStream = new System.IO.Compression.GZipStream(destFile, System.IO.Compression.CompressionMode.Compress))
            {
                // The stacked using blocks dispose in reverse order, so the gzip stream is closed,
                // writing its trailer, before destFile is closed.
                CopyStream(sourceFile, compressionStream);
            }
        }

        public static void DecompressFile(string fileName)
        {
            using (FileStream sourceFile = File.Open(fileName, FileMode.Open))
            {
                // Drops the last extension, for example "log.txt.gz" becomes "log.txt". A name
                // with no dot makes LastIndexOf return -1, and Substring then throws.
                string newFileName = fileName.Substring(0, fileName.LastIndexOf('.'));
                using (System.IO.FileStream destFile = System.IO.File.Create(newFileName))
                using (System.IO.Compression.GZipStream compressionStream = new System.IO.Compression.GZipStream(sourceFile, System.IO.Compression.CompressionMode.Decompress))
                {
                    CopyStream(compressionStream, destFile);
                }
            }
        }

        /// <summary>
        /// Copies in 32 KB chunks until Read returns 0, which marks end of stream; each chunk is
        /// written with the length actually read.
        /// </summary>
        private static void CopyStream(Stream inStream, Stream outStream)
        {
            byte[] buffer = new byte[32 * 1024];
            int len = inStream.Read(buffer, 0, buffer.Length);
            while (len > 0)
            {
                outStream.Write(buffer, 0, len);
                len = inStream.Read(buffer, 0, buffer.Length);
            }
        }

        public static bool FileCompare(string fileName1, string fileName2)
        {
            bool isEqual = false;
            int file1byte;
            int file2byte;
            FileStream? fs1 = null;
            FileStream? fs2 = null;

            // Identical path strings count as equal without opening either file. The comparison is
            // case-sensitive, so differently cased paths to the same file are still compared byte
            // by byte.
            if (fileName1.Equals(fileName2))
            {
                return true;
            }

            try
            {
                // This FileStream constructor opens with read-write access, so both files must be
                // writable for the comparison to run.
                fs1 = new FileStream(fileName1, FileMode.Open);
                fs2 = new FileStream(fileName2, FileMode.Open);

                // first check if lengths are different or not
                if (fs1.Length == fs2.Length)
                {
                    // if same read bytes of file on bye level
                    do
                    {
                        // Read one byte from each file.
                        file1byte = fs1.ReadByte();
                        // The loop stops at the first differing byte or when both streams return
                        // -1 at end of file.
                        file2byte = fs2.ReadByte();
                    }
                    while ((file1byte == file2byte) && (file1byte != -1));

                    // Zero means both reads reached -1 together. For example, bytes 65 and 66 give
                    // -1, so the result is false.
                    isEqual = ((file1byte - file2byte) == 0);
                }
            }
            finally
            {
                // Runs even if opening the second file throws, so the first file is still closed.
                if (fs1 != null)
                    fs1.Close();
                if (fs2 != null)
                    fs2.Close();
            }

            // Stays false when the two lengths differ, since no bytes are read in that case.
            return isEqual;
        }

        public static IEnumerable<string> GetFileList(string directory, string pattern)
        {
            ArgumentGuard.VerifyNullOrEmpty(directory, "directory");
            ArgumentGuard.VerifyNullOrEmpty(pattern, "pattern");
            string[]? fileList = null;
            try
            {
                // Searches only the top-level directory; the pattern follows Directory.GetFiles
                // wildcard rules.
                fileList = Directory.GetFiles(directory, pattern, SearchOption.TopDirectoryOnly);
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing directory or denied access, is wrapped with the
                // original as the inner exception.
                throw new DirectoryAccessException("Access to the file list fails.", ex);
            }

            return fileList;
        }

        public static void DeleteFiles(string directory, string pattern)
        {
            ArgumentGuard.VerifyNullOrEmpty(directory, "directory");
            ArgumentGuard.VerifyNullOrEmpty(pattern, "pattern");
            // If listing fails, its DirectoryAccessException propagates before any file is
            // touched.
            IEnumerable<string> fileList = GetFileList(directory, pattern);
            System.Collections.Generic.ICollection<Exception> exceptionList = new System.Collections.ObjectModel.Collection<Exception>();
            foreach (var item in fileList)
            {
                try
                {
                    FileDeleter fileDeleter = new FileDeleter();
                    fileDeleter.Delete(item);
                }
                catch (Exception ex)
                {
                    // One failing file does not stop the rest; the exception left after its
                    // retries is collected.
                    exceptionList.Add(ex);
                }
            }

            if (exceptionList.Count > 0)
            {
                // Thrown only after every listed file has been tried.
                throw new DirectoryAccessException("Failed access to the files by delete operation.", exceptionList);
            }
        }

        /// <summary>
        /// Deletes the directory recursively, with up to three attempts 500 ms apart. It returns
        /// false instead of throwing when the last attempt fails. A missing directory also gives
        /// false, since Directory.Delete throws for it.
        /// </summary>
        public static bool DeleteDirectory(string path)
        {
            bool res = true;
            const int tryCount = 3;
            for (int i = 0; i < tryCount; i++)
            {
                try
                {
                    Directory.Delete(path, true);
                    break;
                }
                catch (Exception)
                {
                    // Sleeps only between attempts, so a run that fails every time waits about one
                    // second in total.
                    if (i < (tryCount - 1))
                    {
                        System.Threading.Thread.Sleep(500);
                        continue;
                    }
                    else
                    {
                        res = false;
                    }

                }
            }

            return res;
        }

        /// <summary>
        /// Example: "C:\data\report" with "out" and "txt" gives "C:\data\out\report.txt". "a.csv"
        /// with the same arguments gives "out\a.csv", because an existing extension is kept.
        /// </summary>
        public static string InsertSubPathAndFileExtension(string filePath, string subPath, string fileExtension)
        {
            ArgumentGuard.VerifyNullOrEmpty(filePath, "filePath");
            ArgumentGuard.VerifyNullOrEmpty(subPath, "subPath");
            ArgumentGuard.VerifyNullOrEmpty(fileExtension, "fileExtension");
            string fileName = Path.GetFileName(filePath);
            // A path ending in a separator has an empty file name and is checked here under the
            // name filePath.
            ArgumentGuard.VerifyNullOrEmpty(fileName, "filePath");
            string directoryName = Path.GetDirectoryName(filePath);
            // With no directory part, subPath alone becomes the directory.
            directoryName = !string.IsNullOrWhiteSpace(directoryName) ? Path.Combine(directoryName, subPath) : subPath;
            filePath = Path.Combine(directoryName, fileName);
            if (!Path.HasExtension(filePath))
                filePath = Path.ChangeExtension(filePath, fileExtension);
            return filePath;
        }

        /// <summary>
        /// Helper class to wrap up a file deletion. Used to construct a delete method in FileUtility class
        /// </summary>
        private class FileDeleter
        {
            /// <summary>
            /// Deletes a file. When error occured retry for three times after 500 [ms]
            /// </summary>
            /// <param name="fileName"> Full file name </param>
            internal void Delete(string fileName)
            {
                for (int count = 0; count < tryCount; count++)
                {
                    try
                    {
                        File.Delete(fileName);
                    }
                    catch (Exception)
                    {
                        if (count < tryCount - 1)
                        {
                            System.Threading.Thread.Sleep(waitTime);
                            continue;
                        }
                        // On the last attempt the rethrow keeps the original stack trace and
                        // reaches the catch in DeleteFiles.
                        throw;
                    }
                }
            }

            private int tryCount = 3;
            private int waitTime = 500;
        }
    }
}
