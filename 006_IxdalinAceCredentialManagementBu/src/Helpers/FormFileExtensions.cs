/*
 * Reads an uploaded form file fully into memory and returns its bytes; despite the method name,
 * nothing is written to disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Http;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Helpers
{
    public static class FormFileExtensions
    {
        /// <summary>
        /// Transforms file to bytes
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static byte[] SaveAs(this IFormFile file)
        {
            // The using declaration disposes the stream once the method returns, after ToArray has
            // already taken the bytes.
            using var ms = new MemoryStream();
            file.CopyTo(ms);
            return ms.ToArray();
        }
    }
}
