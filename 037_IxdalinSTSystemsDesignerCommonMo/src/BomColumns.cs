/*
 * Collects the column keys used for BOM tables as string constants; because they are const, their
 * values are compiled into any code that uses them.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class BomColumns
    {
        public const string Ctn = "CTN";

        public const string ProductDescription = "ProductDescription";

        public const string Quantity = "Quantity";

        public const string SAPNumber = "SAPNumber";

        public const string SAPMatDescription = "SAPMatDescription";

        public const string Documents = "Documents";
    }
}
