/*
 * Builds a list of PimItem entries from product XML files and technical data. It writes such lists
 * out as JSON, as a per-CTN CSV table, or as a CSV of differences. Items loads lazily on first
 * access: the categories file points to product files, whose product elements are filtered to
 * supported CTNs, paired with matching technical data-sets by CTN, and passed with the taxonomy
 * file to every property handler. The handlers' results are concatenated. The loaded list is
 * cached in _items, and SaveModel replaces that cache with the saved model, so later Items and
 * GetDifferences calls see the saved model instead of reloading the XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Directory = System.IO.Directory;
using File = System.IO.File;
using StreamWriter = System.IO.StreamWriter;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    /// <summary>
    /// Provides data from Categories folder
    /// </summary>
    public class ProductInfoXmlStorageProvider : IProductInfoXmlStorageProvider
    {
        /// <summary>
        /// Relative folder under which SaveModel writes PIM\PimModel.json; the other files are
        /// resolved against the categories folder given to the constructor.
        /// </summary>
        private const string ResourcesSubpath       = @"..\Resources\";
        private const string TechnicalDataFile      = @"Technical-data.xml";
        private const string TaxonomyFile           = @"PlanningTool-Taxonomy-Fire.xml";
        private static readonly string CategoriesFile = System.IO.Path.Combine("xml", "categories.xml");
        private const string PimModelFile           = @"PimModel.json";
        private const string CsvModelFile           = @"PimModel.csv";
        private const string DeltaModelFile         = @"PimDelta.csv";

        private ISerializer _serializer;
        /// <summary>
        /// CTNs taken from the model helper; products and technical data-sets whose CTN is not in
        /// this set are dropped while loading.
        /// </summary>
        private readonly HashSet<string> _supportedCtns;
        private IEnumerable<IPropertyHandler> _handlers;
        private readonly string _categoriesFolder;
        /// <summary>
        /// Cache behind Items; null until the first load or the first SaveModel call.
        /// </summary>
        private IEnumerable<PimItem> _items;

        public ProductInfoXmlStorageProvider(string categoriesFolder, ISerializer serializer, IModelHelper modelHelper, IEnumerable<IPropertyHandler> handlers)
        {
            // Only modelHelper is null-checked, because its AllCtns is read right here; the other
            // arguments are stored as given.
            ArgumentChecker.ThrowIfNull(()=>modelHelper);

            _serializer         = serializer;
            _handlers           = handlers;
            _supportedCtns      = new HashSet<string>(modelHelper.AllCtns);
            _categoriesFolder   = categoriesFolder;
        }

        /// <summary>
        /// Gets all <see cref="PimItem"/>s contained inside a provider
        /// </summary>
        public IEnumerable<PimItem> Items => _items ?? (_items = LoadFromXml());

        /// <summary>
        /// Saves given model to a JSON
        /// </summary>
        /// <param name="model">Model to  save</param>
        public void SaveModel(IEnumerable<PimItem> model)
        {
            // The PIM folder is created first because StreamWriter does not create missing
            // directories.
            if (!Directory.Exists(PimHelpers.GetCombinedPath(ResourcesSubpath + @"PIM\", "")))
                Directory.CreateDirectory(PimHelpers.GetCombinedPath(ResourcesSubpath + @"PIM\", ""));
            using (var file = new StreamWriter(PimHelpers.GetCombinedPath(ResourcesSubpath + @"PIM\", PimModelFile)))
            {
                // The cache is replaced before writing, so Items returns this model afterwards
                // even if serialization throws.
                _items = model.ToList();
                file.Write(_serializer.Serialize(model, true));
            }
        }

        /// <summary>
        /// Saves given model as CSV file
        /// </summary>
        /// <param name="model">Model to save</param>
        public void SaveAsCsv(IEnumerable<PimItem> model)
        {
            //Difference between with and without aspects saves here
            var headers = model.GroupBy(m => m.Property).SelectMany(p =>
            {
                // Each property gets one column per distinct first aspect, with null for items
                // without aspects; an item whose Aspects is non-null but empty makes First throw.
                // Example: Color items with no aspects and with Aspects [en] give the columns
                // Color and Color(en).
                return p.GroupBy(a => a.Aspects?.First()).Select(a 
                    =>
                {
                    return new { Property = p.Key, Aspect = a.Key };
                });
            }).OrderBy(x => x.Property).ToList();

            var ctns = model.GroupBy(m => m.Ctn).ToList();
            var row = new StringBuilder();
            using (StreamWriter file = new StreamWriter(PimHelpers.GetCombinedPath(_categoriesFolder, CsvModelFile), false, Encoding.UTF8))
            {
                // Header cells are separated by "; " and the line ends with ";", while the data
                // cells below end with a tab before ";".
                file.WriteLine("CTN;" + string.Join("; ", headers.Select(h =>h.Aspect == null?h.Property: h.Property + "(" + h.Aspect + ")")) + ";");
                foreach (var ctn in ctns)
                {
                    row.Append(ctn.Key);
                    row.Append(';');
                    foreach (var cell in headers)
                    {
                        row.Append("\"");
                        // An item fills a cell when the property matches and either both aspect
                        // sides are null or the item's aspects contain the column aspect. Tracing
                        // the Color example, an item with [en] fails the null-aspect Color column
                        // because its Aspects is non-null and lacks null, so it lands only under
                        // Color(en).
                        var ctndata = ctn.Where(p => p.Property == cell.Property && ((cell.Aspect != null || p.Aspects != null) ? (p.Aspects != null && p.Aspects.Any(a => a == cell.Aspect)) : true));
                        // Only the first matching item's value is written, with quotes doubled for
                        // the quoted cell; a missing or empty value leaves an empty quoted cell.
                        row.Append( ctndata.Count() > 0 && !string.IsNullOrEmpty( ctndata.First().Value) ? ctndata.First().Value.Replace("\"", "\"\"") : string.Empty);
                        row.Append("\"" + "\t;");
                    }
                    file.WriteLine(row.ToString());
                    // The builder is reused across CTNs, so it must be cleared after each row.
                    row.Clear();
                }
            }
        }

        /// <summary>
        /// Gets delta between given model and current one
        /// </summary>
        /// <param name="oldModel">Old model</param>
        /// <returns>Delta between given model and current</returns>
        public PimDelta GetDifferences(IEnumerable<PimItem> oldModel)
        {
            // Items are matched on CTN, property and the sorted aspects joined with ";", so [b, a]
            // and [a, b] give the same key, null aspects match only null aspects, and an empty
            // list gives an empty string. Added keeps current items with no old match, Deleted
            // keeps old items with no current match, and Modified pairs every key match whose
            // Value strings differ. Old items with a null CTN are left out of Added and Deleted.
            // Ignored is not filled here. The queries run when enumerated, but Items is read now,
            // so this call triggers the XML load when nothing is cached.
            return new PimDelta
            {
                Added = Items.GroupJoin(oldModel.Where(y=> y.Ctn!=null),
                        x => new {ctn=x.Ctn, property =x.Property, aspect=x.Aspects!=null? string.Join(";", x.Aspects.OrderBy(a=>a)) : null }, 
                        y => new { ctn = y.Ctn, property = y.Property, aspect = y.Aspects != null ? string.Join(";", y.Aspects.OrderBy(a => a)) : null }, (x,y)=> new {x,y})
                    .SelectMany(x => x.y.DefaultIfEmpty(), (x, y) => new{Old=y,New=x.x }).Where(x => x.Old == null).Select(x=>x.New),
                Deleted = oldModel.Where(x => x.Ctn != null).GroupJoin(Items,
                        x=>new { ctn = x.Ctn, property = x.Property, aspect = x.Aspects != null ? string.Join(";", x.Aspects.OrderBy(a => a)) : null },
                        y=>new { ctn = y.Ctn, property = y.Property, aspect = y.Aspects != null ? string.Join(";", y.Aspects.OrderBy(a => a)) : null }, 
                        (x, y) => new {x,y})
                    .SelectMany(x => x.y.DefaultIfEmpty(), (x, y) => new { Old = x.x, New = y }).Where(x => x.New == null).Select(x => x.Old),
                Modified = oldModel.Join(Items,
                        x => new { ctn = x.Ctn, property = x.Property, aspect = x.Aspects != null ? string.Join(";", x.Aspects.OrderBy(a => a)) : null },
                        y => new { ctn = y.Ctn, property = y.Property, aspect = y.Aspects != null ? string.Join(";", y.Aspects.OrderBy(a => a)) : null },
                        (x, y) => new { x, y }).Where(x => x.x.Value != x.y.Value).Select(x => new PimItemDif {NewItem = x.y, OldItem = x.x
                    })
            };
        }
        /// <summary>
        /// Saves diff between given model and current one
        /// </summary>
        /// <param name="delta">Delta to save</param>
        public void SaveDifferenceAsCsv(PimDelta delta)
        {
            // Rows are written in the order Added, Deleted, Modified, Ignored under the six header
            // columns; Age stays empty for single items and holds New or Old for paired ones.
            ArgumentChecker.ThrowIfNull(() => delta);
            string header = "Action;CTN;Property;Aspects;Age;Value";

            using (StreamWriter file = new StreamWriter(PimHelpers.GetCombinedPath(_categoriesFolder, DeltaModelFile), false, Encoding.UTF8))
            {
                file.WriteLine(header);
                foreach (var item in delta.Added)
                {
                    file.WriteLine(PimItemToString(item, "Added"));
                }
                foreach (var item in delta.Deleted)
                {
                    file.WriteLine(PimItemToString(item, "Deleted"));
                }
                foreach (var item in delta.Modified)
                {
                    file.WriteLine(PimItemDifToString(item, "Modified"));
                }
                foreach (var item in delta.Ignored)
                {
                    file.WriteLine(PimItemDifToString(item, "Ignored"));
                }
            }
        }
        /// <summary>
        /// Builds one delta row: the aspects are joined with commas, Age stays empty, and the value
        /// is quoted with doubled quotes. IconData values are never written and leave an empty
        /// quoted cell, while a null value of any other property is written as the word Empty.
        /// </summary>
        private string PimItemToString(PimItem item, string action)
        {
            StringBuilder line = new StringBuilder();
            line.Append(action).Append(";");
            line.Append(item.Ctn).Append(";");
            line.Append(item.Property).Append(';');
            line.Append(item.Aspects != null ? string.Join(",", item.Aspects) : string.Empty).Append(";;");
            line.Append("\"");
            if (item.Property != "IconData")
            {
                line.Append((item.Value != null) ? item.Value.Replace("\"", "\"\"") : "Empty");
            }
            line.Append("\"" + "\t;");

            return line.ToString();
        }

        /// <summary>
        /// Produces two rows joined by a newline, New first and Old second. Both share the action,
        /// CTN, property and aspects of the new item, or of the old item when the new one is null.
        /// Each side follows the IconData and Empty rules of PimItemToString, and a missing side
        /// gives an empty quoted cell.
        /// </summary>
        private string PimItemDifToString(PimItemDif itemDif, string action)
        {
            StringBuilder line = new StringBuilder();

            var itemNew = itemDif.NewItem;
            var itemOld = itemDif.OldItem;
            var basedata = itemNew ?? itemOld;

            string aspects = basedata.Aspects != null ? string.Join(",", basedata.Aspects) : string.Empty;
            string commondata = $"{action};{basedata.Ctn};{basedata.Property};{aspects};";

            line.Append(commondata).Append("New;");
            line.Append("\"");
            if (itemNew != null)
            {
                if (itemNew.Property != "IconData")
                {
                    line.Append((itemNew.Value != null) ? itemNew.Value.Replace("\"", "\"\"") : "Empty");
                }
            }
            line.Append("\"" + "\t;" + "\n");

            line.Append(commondata).Append("Old;");
            line.Append("\"");
            if (itemOld != null)
            {
                if (itemOld.Property != "IconData")
                {
                    line.Append((itemOld.Value != null) ? itemOld.Value.Replace("\"", "\"\"") : "Empty");
                }
            }
            line.Append("\"" + "\t;");

            return line.ToString();
        }


        private IEnumerable<PimItem> LoadFromXml()
        {
            // The three files are read from the categories folder on every load; the taxonomy
            // element is passed unchanged to each handler.
            var root = XElement.Load(PimHelpers.GetCombinedPath(_categoriesFolder, CategoriesFile));
            var technicalData = XElement.Load(PimHelpers.GetCombinedPath(_categoriesFolder, TechnicalDataFile));
            var taxonomySource = XElement.Load(PimHelpers.GetCombinedPath(_categoriesFolder, TaxonomyFile));

            // Products of unsupported CTNs are dropped, and when one CTN appears several times a
            // single element is kept. An element containing a FireTaxonomyNode class node sorts
            // first because true orders above false; among ties, the first in load order wins.
            var xmlCategories = LoadFromXml(root, _categoriesFolder)

                .Where(p => _supportedCtns.Contains(p.Attribute("CommercialTypeNumber").Value))
                .GroupBy(p => p.Attribute("CommercialTypeNumber").Value).Select(g =>
                    g.OrderByDescending(p => p.Descendants().Any(d =>
                        d.Attribute("class") != null && d.Attribute("class").Value == "PlanningTool.FireTaxonomyNode"))
                        .First());

            // Each product collects every technical data-set whose ctn attribute equals its CTN;
            // Technical may be empty.
            var linkedPoroducts =
                xmlCategories
                    .GroupJoin(technicalData.Descendants("data-set"),
                        x => x.Attribute("CommercialTypeNumber").Value,
                        y => ExtractCtnFromTechnicalData(y),
                        (x, y) => new XmlDataToImport
                        {
                            Ctn = x.Attribute("CommercialTypeNumber").Value,
                            Organizational = x,
                            Technical = y,

                        });
            // Supported data-sets whose CTN has no product element are appended with an empty root
            // element as their organizational part.
            linkedPoroducts = AddTechnicalDataToProductsWithoutXmlInfo(linkedPoroducts.ToList(),
                technicalData.Descendants("data-set"));
            // Flattens to one entry per product and data-set pair: a product with two data-sets
            // yields two entries, and one with none yields a single entry whose Technical list
            // holds null, so handlers can receive a null technical element.
            linkedPoroducts = linkedPoroducts.SelectMany(
           x => x.Technical.DefaultIfEmpty(),
           (x, y) => new XmlDataToImport()
           {
               Ctn = x.Ctn,
               Organizational = x.Organizational,
               Technical = new List<XElement>() { y }
           }).ToList();

            // Each entry goes through every handler, and all returned items are concatenated into
            // one list; ToList runs the handlers once here rather than on each enumeration of
            // Items.
            var importedItems = linkedPoroducts
                .SelectMany(i => _handlers.SelectMany(h =>h.HandleProperty(i.Ctn, i.Organizational, i.Technical.FirstOrDefault(), taxonomySource))).ToList();
         
            
            return importedItems;
        }

        /// <summary>
        /// Adds to and returns the same list that was passed in.
        /// </summary>
        private List<XmlDataToImport> AddTechnicalDataToProductsWithoutXmlInfo(
            List<XmlDataToImport> processingItems,
            IEnumerable<XElement> technicalData)
        {
            technicalData
                .Where(p => processingItems.All(c => c.Ctn != ExtractCtnFromTechnicalData(p)) && _supportedCtns.Contains(ExtractCtnFromTechnicalData(p)))
                .ForEach(e => processingItems.Add(new XmlDataToImport
                {
                    Ctn = ExtractCtnFromTechnicalData(e),
                    Organizational = new XElement("root"),
                    Technical = new List<XElement> { e }
                }));
            return processingItems;
        }
        /// <summary>
        /// Gathers product elements from three sources: plain product files, every nested product
        /// inside family files, and the linked-products entries of both; each kept element needs a
        /// CommercialTypeNumber attribute. Every product element in the categories file must carry
        /// a type attribute, since its Value is read directly.
        /// </summary>
        private List<XElement> LoadFromXml( XElement root, string categoriesFolder)
        {

            var xmlSimple = root.Descendants("product").Where(p => p.Attribute("type").Value != "ProductFamily" &&
                    p.Attribute("src") != null && File.Exists(PimHelpers.GetCombinedPath(categoriesFolder, p.Attribute("src").Value)))
                .Select(p => XElement.Load(PimHelpers.GetCombinedPath(categoriesFolder, p.Attribute("src").Value)).Element("product"))
                .Where(p=>p.Attribute("CommercialTypeNumber") != null);


            var xmlFamilies = root.Descendants("product")
              .Where(p => p.Attribute("type").Value == "ProductFamily" && p.Attribute("src") != null && File.Exists(PimHelpers.GetCombinedPath(categoriesFolder, p.Attribute("src").Value)))
              .Select(p => XElement.Load(PimHelpers.GetCombinedPath(categoriesFolder, p.Attribute("src").Value)).Element("product"))
              .SelectMany(p => p.Descendants("product")).Where(p => p.Attribute("CommercialTypeNumber") != null);

            // The two queries above are deferred, so this Concat and the AddRange calls below each
            // run them again and reload the src files.
            var xmlLinked = xmlSimple.Concat(xmlFamilies).SelectMany(x =>x.Descendants("linked-products").SelectMany(l=>l.Elements("product"))).Where(p => p.Attribute("CommercialTypeNumber") != null);


            var categories = new List<XElement>();
            categories.AddRange(xmlSimple);
            categories.AddRange(xmlFamilies);
            categories.AddRange(xmlLinked);
            return categories;
        }
      
        /// <summary>
        /// Returns null for a data-set without a ctn attribute, so such a data-set never matches a
        /// product CTN.
        /// </summary>
        private string ExtractCtnFromTechnicalData(XElement node)
        {
            return node.Attribute("ctn")?.Value;
        }
    }
}
