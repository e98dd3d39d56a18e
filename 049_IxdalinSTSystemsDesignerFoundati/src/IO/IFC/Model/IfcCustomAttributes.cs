/*
 * String keys for custom IFC attributes: type, product id, product, ordering number, loop, panel,
 * element and description. Every key except Type carries the SSD_ prefix.
 */
namespace Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model;

public static class IfcCustomAttributes
{
	public static readonly string Type = "TYPE";

	public static readonly string ProductId = "SSD_ID";

	public static readonly string Product = "SSD_PRODUCT";

	public static readonly string OrderingNumber = "SSD_ORDERINGNUMBER";

	public static readonly string Loop = "SSD_LOOP";

	public static readonly string Panel = "SSD_PANEL";

	public static readonly string Element = "SSD_ELEMENT";

	public static readonly string Description = "SSD_DESCRIPTION";
}
