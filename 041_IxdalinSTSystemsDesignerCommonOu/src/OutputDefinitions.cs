/*
 * Shared string keys for a printable-PDF option and a legend title.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Output.UI
{
    public class OutputDefinitions
    {
        public const string PrintablePdfOption = "PrintablePdfOption";

        public const string LegendTitle = "LegendTitle";
    }
}
