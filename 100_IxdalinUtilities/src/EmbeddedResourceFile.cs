/*
 * Copies an embedded manifest resource from an assembly into a new temporary file, so code that
 * needs a real file path can read it, and deletes that file on Dispose. All constructors lead to
 * the (assembly, full name) one. The overloads without an assembly use the assembly that called
 * the constructor. The namespace overloads join namespace and resource name with a dot. The
 * temporary file remains on disk until the instance is disposed.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Ixdalin.Utilities
{
    public sealed class EmbeddedResourceFile : System.IDisposable
    {
        public EmbeddedResourceFile(string resourceFullName)
          : this(Assembly.GetCallingAssembly(), resourceFullName)
        {
        }

        /// <summary>
        /// Example: namespace "A.B" and resource "c.txt" give the full name "A.B.c.txt".
        /// </summary>
        public EmbeddedResourceFile(Assembly assembly, string @namespace, string resourceName)
          : this(assembly, string.Join(".", new string[2] { @namespace, resourceName }))
        {
        }

        public EmbeddedResourceFile(string @namespace, string resourceName)
          : this(Assembly.GetCallingAssembly(), @namespace, resourceName)
        {
        }

        public EmbeddedResourceFile(Assembly assembly, string resourceFullName)
        {
            // The name must match exactly, including case, because List<string>.Contains uses
            // ordinal string equality.
            if (!new List<string>(assembly.GetManifestResourceNames()).Contains(resourceFullName))
            {
                throw new System.ArgumentException(string.Format("Resource \"{0}\" was not found in assembly \"{1}\".", resourceFullName, assembly));
            }
            // GetTempFileName already creates an empty file, so that file is opened with
            // FileMode.Open for writing instead of being created again.
            this.fileName = Path.GetTempFileName();
            using (FileStream fileStream = File.Open(this.fileName, FileMode.Open, FileAccess.Write))
            {
                using (Stream manifestResourceStream = assembly.GetManifestResourceStream(resourceFullName))
                {
                    byte[] buffer = new byte[8192];
                    int count;
                    while ((count = manifestResourceStream.Read(buffer, 0, 8129)) > 0)
                    {
                        fileStream.Write(buffer, 0, count);
                    }
                }
            }
        }

        public string FileName => this.fileName;

        /// <summary>
        /// Deletes only if the file still exists, so a second Dispose call finds nothing to do.
        /// </summary>
        public void Dispose()
        {
            if (File.Exists(this.fileName))
            {
                File.Delete(this.fileName);
            }
        }

        private readonly string fileName = string.Empty;
    }
}
