/*
 * Reads three product attributes whose ids are resolved once in the constructor. Two of them hold
 * "key=value;key=value" text, parsed into maps for selector templates and for aspect-to-property
 * names. Lookups fall back to the input itself when no mapping exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
   internal class TaxonomyPropertyHelper : ITaxonomyPropertyHelper
   {
      #region Fields

      private readonly int _topSelectorAspectSkipAttribute;
      private readonly int _aspectToPropertyMappingAttribute;
      private readonly int _propertyTemplatesAttribute;
      #endregion Fields

      #region Constructors

      public TaxonomyPropertyHelper(IModelHelper modelHelper)
      {
         _topSelectorAspectSkipAttribute = modelHelper.GetAttributeId("TopSelectorAspectSkip");
         _aspectToPropertyMappingAttribute = modelHelper.GetAttributeId("TaxonomyAspectToPropertyMapping");
         _propertyTemplatesAttribute = modelHelper.GetAttributeId("TaxonomyPropertyTemplates");
      }
      #endregion Constructors

      #region Public Methods

      /// <summary>
      /// With a template value of "Range" for the aspect, the result is "SelectorTaxonomyRange".
      /// With no entry, it is plain "SelectorTaxonomy".
      /// </summary>
      public string GetTaxonomyPropertySelectorTemplate(ProductInfo product, string aspectId)
      {
         var templates = GetPropertyTemplates(product);
         var currentTemplate = "SelectorTaxonomy";
         string value;
         if (templates.TryGetValue(aspectId, out value))
         {
            currentTemplate += value;
         }

         return currentTemplate;
      }

      public int GetTaxonomyPositionShift(ProductInfo product)
      {
         int result;
         // A null product or a missing attribute gives a shift of 0.
         if (product == null || !product.Attributes.TryGet(_topSelectorAspectSkipAttribute, out result))
         {
            return 0;
         }

         return result;
      }

      public string GetPropertyByAspectId(ProductInfo product, string aspectId)
      {
         var map = GetProductTaxonomyMapping(product);

         // An aspect with no mapping is returned unchanged as the property name.
         return map.ContainsKey(aspectId) == false ? aspectId : map[aspectId];
      }

      public string GetAspectIdByProperty(ProductInfo product, string property)
      {
         var map = GetProductTaxonomyMapping(product);

         // A reverse lookup: when several aspects map to the same property, the first matching
         // pair is returned. An unmapped property is returned unchanged.
         return map.ContainsValue(property) == false ? property : map.First(p => p.Value == property).Key;
      }
      #endregion Public Methods

      #region Private Methods

      private Dictionary<string, string> GetProductTaxonomyMapping(ProductInfo product)
      {
         string attributeValue;
         product.Attributes.TryGet(_aspectToPropertyMappingAttribute, out attributeValue);

         return ParseKeyValueSet(attributeValue);
      }

      private Dictionary<string, string> GetPropertyTemplates(ProductInfo product)
      {
         string attributeValue;
         product.Attributes.TryGet(_propertyTemplatesAttribute, out attributeValue);

         return ParseKeyValueSet(attributeValue);
      }

      /// <summary>
      /// "a=1;b=2" gives {a: 1, b: 2}. A piece without exactly one '=', such as "x=1=2" or an empty
      /// piece from a trailing ';', is skipped. A repeated key keeps its last value. Null or empty
      /// input gives an empty map.
      /// </summary>
      private Dictionary<string, string> ParseKeyValueSet(string attributeValue)
      {
         var result = new Dictionary<string, string>();
         if (!string.IsNullOrEmpty(attributeValue))
         {
            foreach (var keyValueString in attributeValue.Split(';'))
            {
               var keyValuePair = keyValueString.Split('=');
               if (keyValuePair.Length == 2)
               {
                  var key = keyValuePair[0];
                  var value = keyValuePair[1];

                  result[key] = value;
               }
            }
         }

         return result;
      }
      #endregion Private Methods
   }
}
