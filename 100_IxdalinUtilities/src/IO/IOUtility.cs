using System;
using System.IO;

namespace Ixdalin.Utilities.IO
{
	public static class IOUtility
	{
		public static string CreateNewRepository(string action)
		{
			// The name holds the action and the current local time to the second, so two calls
			// with the same action in the same second share one base name.
			string directory = Path.Combine(Path.GetTempPath(), string.Format("RPS_{0}_{1:MM_dd_yyyy_HH_mm_ss}", action, DateTime.Now));

			DirectoryInfo info = new DirectoryInfo(directory);
			// An existing folder of the same name is left untouched and a numbered name is used
			// instead.
			string baseDirectory = directory;
			for (int suffix = 1; info.Exists; suffix++)
			{
				directory = baseDirectory + "_" + suffix;
				info = new DirectoryInfo(directory);
			}

			info.Create();

			return directory;
		}
	}
}
