using System;
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Common.Output.UI
{
    /// <summary>
    /// Values of a BOM entry for the placeholders of the BOM export templates: CTN, product name
    /// in the export language, quantity, and the links of the product's documents ("--" when the
    /// product has none). Other placeholders give an empty cell.
    /// </summary>
    internal class BomEntryPropertiesHandler : ItemPropertiesHandler<BomEntry>
    {
        private const string ValuesSuffix = "_Values]";

        public object GetPropertyValue(string propertyPlaceHolder, BomEntry item, string language)
        {
            switch (propertyPlaceHolder)
            {
                case BomTemplatePlaceHolders.CTNValues:
                    return item.Node.ProductInfo.Ctn;
                case BomTemplatePlaceHolders.ProductDescriptionValues:
                    return item.DisplayNameProvider?.GetDisplayName(language) ?? item.DisplayName;
                case BomTemplatePlaceHolders.QuantityValues:
                    return item.Quantity;
            }

            // Document columns: "[DataSheetUrl_Values]" reads the node's "DataSheetUrl" document.
            if (propertyPlaceHolder != null && propertyPlaceHolder.EndsWith("Url" + ValuesSuffix, StringComparison.Ordinal))
            {
                var documentName = propertyPlaceHolder.Substring(1, propertyPlaceHolder.Length - 1 - ValuesSuffix.Length);
                return DocumentLinkToExcelHandler.GetDocumentLink(item, documentName);
            }

            return string.Empty;
        }
    }
}
