/*
 * Builds the SAP line item for a battery node. The item carries an empty material number and only
 * a product-name description, whose length depends on how the bill is currently grouped.
 */
using System;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
  public class BatterySAPDataProvider : ISAPDataProvider
  {
    private readonly ILanguageService _languageService;
    private readonly IProductNameHander _productNameHander;

    public BatterySAPDataProvider(ILanguageService languageService, IProductNameHander productNameHander)
    {
      this._languageService = languageService;
      this._productNameHander = productNameHander;
    }

    public SAPItem Get(Node node, string languageCode)
    {
      ArgumentChecker.ThrowIfNullFast(node);
      // When the active groupings include "Category", the brief name is used; otherwise the full
      // name is used.
      string fullName = node.RuntimeContext.BomService.ActiveGroupings.Any<PropertyDefinition>((Func<PropertyDefinition, bool>) (s => s.PropertyId == "Category")) ? this._productNameHander.GetBriefName(node, languageCode) : this._productNameHander.GetFullName(node, languageCode);
      return new SAPItem()
      {
        Number = string.Empty,
        Description = fullName
      };
    }
  }
}
