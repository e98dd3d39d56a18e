/*
 * Copies an uploaded form file's whole content into memory and returns it as a byte array; nothing
 * is written to disk.
 */
using Microsoft.AspNetCore.Http;
using System.IO;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers
{
    /// <summary>
    /// Class extension to save the file
    /// </summary>
    public static class FormFileExtensions
    {
        public static byte[] SaveAs(this IFormFile file)
        {
            using (var memoryStream = new MemoryStream())
            {
                file.CopyTo(memoryStream);
                // ToArray returns a copy of the buffer, so the bytes stay usable after the stream
                // is disposed.
                return memoryStream.ToArray();
            }
        }
    }
}
