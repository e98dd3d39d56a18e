/*
 * Associates a photo identifier string with its raw byte content.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.PIM;

public class ProductPhotoDescriptor
{
    public string Id { get; set; }
    public byte[] Content { get; set; }
}
