using System;
using System.IO;

namespace Ixdalin.ST.SystemsDesigner.Common.Projects.Imp
{
    /// <summary>
    /// An IOException, so callers that catch IOException also catch it; ProjectFileHandler catches
    /// it earlier to report its own localized message.
    /// </summary>
    [Serializable()]
    public class FileAlreadyExistsException : IOException
    {
        /// <summary>Creates an instance of <see cref="FileAlreadyExistsException"></see></summary>
        /// <param name="filePath">The complete file path of the file that already exists.</param>
        public FileAlreadyExistsException(string filePath)
            : this(TextResources.Resources.FileAlreadyExistsExceptionMessage, filePath)
        {
        }

        /// <summary>Used for testing purposes only</summary>
        /// <param name="messageFormat">Textual representation of the exception.</param>
        /// <param name="filePath">The complete file path of the file that already exists.</param>
        public FileAlreadyExistsException(string messageFormat, string filePath)
            : base(string.Format(messageFormat, filePath))
        {
        }
    }
}
