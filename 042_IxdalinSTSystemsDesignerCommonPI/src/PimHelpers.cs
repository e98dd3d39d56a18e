/*
 * Static helpers that build paths beside the running assembly, strip path separators from file
 * names and turn attribute text into an int, decimal or string.
 */
using System;
using System.IO;
using System.Reflection;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    internal class PimHelpers
    {
        internal static string GetCombinedPath(
            string subpath,
            string filename
        )
        {
            return Path.Combine(
                Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                subpath,
                filename
            );
        }

        internal static string GetSafeFilename(
            string filename
        )
        {
            // Removes each '/' and '\' one at a time, so "a/b\c" becomes "abc"; a null name
            // throws.
            while (filename.IndexOfAny(new[] { '/', '\\' }) >= 0)
            {
                filename = filename.Remove(filename.IndexOfAny(new[] { '/', '\\' }), 1);
            }

            return filename;
        }

        internal static object ParseAttributeValue(
            string data
        )
        {
            // Int is tried first, so "42" stays an int, while "4.5" becomes a decimal and "abc"
            // stays a string.
            if (int.TryParse(data, out var resultInt))
            {
                return resultInt;
            }

            return decimal.TryParse(data, out var resultDecimal) ? resultDecimal : data;
        }
    }
}
