/*
 * Metadata carrying an Order number, which UserOptions sorts its items by.
 */
namespace Ixdalin.ST.SystemsDesigner.Foundation;

public class OrderedMetadata
{
	public int Order { get; set; }
}
