using System;
using System.Globalization;
using System.IO;

namespace Ixdalin.Ace.Bootstrapper.Common.Utils
{
    public static class DiskUtil
    {
        private static readonly string[] Units = { "B", "KB", "MB", "GB", "TB" };

        /// <summary>
        /// Free space of the drive that holds the path, as text ("12.5 GB"); empty when the drive
        /// cannot be read.
        /// </summary>
        public static string GetFreeSpace(string path)
        {
            try
            {
                var root = Path.GetPathRoot(path);
                if (string.IsNullOrEmpty(root))
                {
                    return string.Empty;
                }

                var drive = new DriveInfo(root);
                if (!drive.IsReady)
                {
                    return string.Empty;
                }

                double size = drive.AvailableFreeSpace;
                var unit = 0;
                while (size >= 1024 && unit < Units.Length - 1)
                {
                    size /= 1024;
                    unit++;
                }

                return string.Format(CultureInfo.CurrentCulture, "{0:0.#} {1}", size, Units[unit]);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
