/*
 * Holds one property value for the product identified by Ctn, tagged with aspects.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.PIM
{
    public class PimItem
    {
        public string Ctn { get; set; }

        public string Property { get; set; }

        public string[] Aspects { get; set; }

        public string Value { get; set; }
    }
}
