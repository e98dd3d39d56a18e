using System.Linq;

namespace Ixdalin.Ace.Bootstrapper.Common.Utils
{
    public static class PathUtil
    {
        private static readonly char[] InvalidChars = { '<', '>', ':', '"', '/', '|', '?', '*' };

        /// <summary>
        /// True for an absolute Windows folder path with a drive letter ("C:\Folder") whose parts
        /// hold no character Windows forbids in names.
        /// </summary>
        public static bool IsValidPath(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return false;
            }

            path = path.Trim();
            if (path.Length < 3 || !char.IsLetter(path[0]) || path[0] > 'z' || path[1] != ':' || path[2] != '\\')
            {
                return false;
            }

            var rest = path.Substring(3);
            if (rest.Contains("\\\\") || rest.Any(c => c < ' ' || InvalidChars.Contains(c)))
            {
                return false;
            }

            // Windows drops trailing dots and spaces from names, so a part ending in one is refused.
            return rest.Split('\\').All(part => part.Length == 0 || (!part.EndsWith(".") && !part.EndsWith(" ")));
        }
    }
}
