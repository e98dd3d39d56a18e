/*
 * A BOM group entry that carries only a display name provider.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class BomGroupItem
    {
        public IDisplayNameProvider DisplayNameProvider { get; set; }
    }
}
