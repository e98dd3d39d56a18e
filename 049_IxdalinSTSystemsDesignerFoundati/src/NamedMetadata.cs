/*
 * Metadata holding a Name, which RegisterCollection sets to label registrations.
 */
namespace Ixdalin.ST.SystemsDesigner.Foundation;

public class NamedMetadata
{
	public string Name { get; set; }
}
