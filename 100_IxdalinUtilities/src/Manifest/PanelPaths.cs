namespace Ixdalin.Utilities.Manifest
{
	/// <summary>
	/// Panel paths
	/// </summary>
	public static class PanelPaths
	{
		/// <summary>
		/// Gets the platform specific manifest filename
		/// </summary>
		public static string ManifestFilename
		{
			get
			{
				return m_ManifestFilename;
			}
		}

		/// <summary>
		/// Both writing and reading the manifest use this name, and both exclude it from the file
		/// list.
		/// </summary>
		private static string m_ManifestFilename = "Manifest.MD5";
	}
}
