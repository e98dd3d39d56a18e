/*
 * Holds the string constant FileImportFailed, whose value is its own name.
 */
namespace Ixdalin.ST.SystemsDesigner.Foundation;

public class CommonResources
{
	public const string FileImportFailed = "FileImportFailed";
}
