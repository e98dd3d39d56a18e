/*
 * Replaces cable 616 with cable 632 in the taxonomy selection of each linear heat node (product
 * 615) in project files that pass the version check against "4.6". The TaxonomySelection value is
 * turned into a TaxonomyPropertyValue by serializing and then deserializing it with Json.NET. The
 * object is edited and written back as a JSON string. Each node that changes gets an Info entry
 * built from the catalog names and CTNs of the three products. The storage is changed in place and
 * returned.
 */
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Newtonsoft.Json;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    public class UpdateLinearHeatCableStorageValidator : IStorageValidator
    {
        private const string VersionUntilNeedsValidation = "4.6";
        private const int LinearHeat_ProductId = 615;
        private const int OldCable_ProductId = 616;
        private const int NewCable_ProductId = 632;

        /// <summary>
        /// Id of the property on a linear heat node that holds its taxonomy selection.
        /// </summary>
        private const string PropertyId = "TaxonomySelection";

        private readonly IProjectFileHandler _projectFileHandler;
        private readonly IProductNameHander _productNameHandler;

        public UpdateLinearHeatCableStorageValidator(IProjectFileHandler projectFileHandler,
            IProductNameHander productNameHandler)
        {
            _projectFileHandler = projectFileHandler;
            _productNameHandler = productNameHandler;
        }

        public Storage ValidateStorage(Storage storage, IRuntimeContext context)
        {
            ArgumentChecker.ThrowIfNullFast(storage);
            ArgumentChecker.ThrowIfNullFast(context);

            if (_projectFileHandler.IsFileOlderOrEqualThanVersion(VersionUntilNeedsValidation, out _))
            {
                CheckStorage(storage, context);
            }

            return storage;
        }

        private void CheckStorage(Storage storage, IRuntimeContext context)
        {
            // Only nodes with the linear heat product id are visited, and the matches are listed
            // before the ForEach runs.
            storage.Nodes
                   .Where(n => n.ProductId == LinearHeat_ProductId).ToList()
                   .ForEach(linearHeatNode =>
                   {
                       UpdateCableProduct(linearHeatNode, context);
                   });
        }

        private void UpdateCableProduct(NodeStorage linearHeatNode, IRuntimeContext context)
        {
            var tax = linearHeatNode.PropertyBagStorage.Properties.FirstOrDefault(p => p.PropertyId == PropertyId);

            // Serializing Value and reading it back gives a typed TaxonomyPropertyValue whatever
            // object type Value was loaded as, as long as its JSON shape matches.
            var taxonomyItems = JsonConvert.DeserializeObject<TaxonomyPropertyValue>(JsonConvert.SerializeObject(tax.Value));
            // Only the first item with the old cable id is replaced.
            var node = taxonomyItems.Items.FirstOrDefault(n => n.ProductId == OldCable_ProductId);
            if (node is not null)
            {
                node.ProductId = NewCable_ProductId;
                // Count is reset to 1 whatever it was: for example, an item with product 616 and
                // count 3 becomes product 632 with count 1.
                node.Count = 1;
                // The property is rewritten as a JSON string only when an item changed; nodes
                // without the old cable keep their original value and get no message.
                tax.Value = JsonConvert.SerializeObject(taxonomyItems);
                string warningMessage = CreateInfoMessage(context);
                linearHeatNode.Errors.Add(new NodeStorageError
                {
                    ErrorType = ErrorTypes.Info,
                    ErrorMessage = warningMessage
                });
            }
        }

        private string CreateInfoMessage(IRuntimeContext context)
        {
            var product = context.Helper.GetProductById(LinearHeat_ProductId);
            var productOldCable = context.Helper.GetProductById(OldCable_ProductId);
            var productNewCable = context.Helper.GetProductById(NewCable_ProductId);

            // The linear heat product is named by its device type and the old cable by its
            // category; these two names come first in the message, followed by the old and new
            // cable CTNs.
            string name = _productNameHandler.GetNameByAspects(product, "DeviceType");
            string nameDevice = _productNameHandler.GetNameByAspects(productOldCable, "Category");

            return string.Format(Resources.UpdateCableLinearHeat,
                name, nameDevice, productOldCable.Ctn, productNewCable.Ctn);
        }
    }
}
