/*
 * Builds the product list for callers. Every product the model helper knows becomes a
 * ProductInformation, filled with its SAP number, its taxonomy labels in the requested language
 * and, where one exists, a CAD resource address. The helper and property providers are resolved
 * once in the constructor from the container that ServiceBase builds, so they live as long as this
 * service. The list is built eagerly, so each call repeats every lookup for every product.
 */
using Autofac;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.PIM;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.API
{
    public class ProductService : ServiceBase, IProductService
    {
        readonly IProductInfoProvider _productInfoProvider;
        readonly IModelHelper _modelHelper;
        readonly IProductInfoProvider _pim;

        /// <summary>
        /// Runs after the base constructor has already built Container, so these resolves have a
        /// container to work against.
        /// </summary>
        public ProductService():base()
        {
            _productInfoProvider = Container.Resolve<IProductInfoProvider>();
            _modelHelper = Container.Resolve<IModelHelper>();
            _pim = Container.Resolve<IProductInfoProvider>();
        }

        /// <summary>
        /// Method to get all the available product in the application
        /// </summary>
        /// <param name="lang">
        /// Language shortcode used to localise the information. Example "en", "fr", "de"
        /// </param>
        /// <returns>
        /// Collection of products with information like CTN number, SAP number, Taxonomy and CAD resource url.
        /// </returns>
        /// <example>
        /// <code>
        /// ProductService productService = new ProductService();
        /// string language = settingsService.GetLanguage();
        /// IEnumerable&lt;ProductInformation&gt; products = productService.GetProducts (language);
        /// </code>
        /// </example>
        public IEnumerable<ProductInformation> GetProducts(string lang)
        {
            IEnumerable<ProductInfo> productList = _modelHelper.AllProducts;
            List<ProductInformation> products = new List<ProductInformation>();  
            foreach (var product in productList)
            {
                // The SAP number is read without a language; if no property comes back, SapNumber
                // stays null instead of the call failing.
                PimItem sapProperty = _pim.GetProductProperty(product.Ctn, "SAPNumber", null);
                ProductInformation productInformation = new ProductInformation()
                {
                    Id = product.Id,
                    Ctn = product.Ctn,
                    SapNumber = sapProperty?.Value
                };

                // A product without taxonomy keeps Taxonomy null rather than an empty list, so
                // callers must check for null.
                if (product.Taxonomy != null)
                {
                    // ToList fixes the translated entries at this point; lang is the key into both
                    // display collections, so with lang "de" each aspect gets its "de" aspect and
                    // value labels.
                    productInformation.Taxonomy = (from aspect in product.Taxonomy.Aspects
                                                   select new ProductTaxonomy()
                                                   {
                                                       AspectId = aspect.AspectId,
                                                       AspectDisplay = aspect.AspectDisplays[lang],
                                                       ValueId = aspect.ValueId,
                                                       ValueDisplay = aspect.ValueDisplays[lang]
                                                   }).ToList();
                }
                
                // The localised value goes through ResourceServiceProvider.GetCompleteUrl before
                // the Uri is built; the Uri(string) constructor throws UriFormatException unless
                // it receives an absolute URI, and products with no CAD value keep CadResourceUrl
                // null.
                var cadResource = _productInfoProvider.GetProductLocalizedProperty(product.Ctn, "CadResourceUrl", lang);
                if (cadResource != null)
                {
                    var completeUrl = ResourceServiceProvider.GetCompleteUrl(cadResource.Value);
                    productInformation.CadResourceUrl = new Uri(completeUrl);
                }
                products.Add(productInformation);
            }
            return products;
        }
    }
}
