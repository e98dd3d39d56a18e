namespace Ixdalin.Utilities.Manifest
{
	/// <summary>
	/// Age of a file compared with its manifest entry.
	/// </summary>
	public enum AgeTypes
	{
		Same,
		Older,
		Newer
	}
}
