/*
 * Supplies icon data for nodes, keyed by the product CTN, or by model name when the CTN is blank.
 * The constructor registers every product's model name with the icon service. Both getters check
 * the local cache first, then ask the service synchronously or asynchronously, parse non-empty
 * data into NodeIconData and cache it.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using PIM;

    internal class NodeIconService : INodeIconService
    {
        private readonly IProductIconsService _productIconsService;

        private readonly IIconParser _iconParser;

        /// <summary>
        /// Holds parsed icons by lookup name; only names whose source data was non-empty are
        /// stored.
        /// </summary>
        private readonly Dictionary<string, NodeIconData> _cache = new Dictionary<string, NodeIconData>();

        public NodeIconService(IProductIconsService productIconsService, IModelHelper modelHelper, IIconParser iconParser)
        {
            this._iconParser = iconParser;
            this._productIconsService = productIconsService;
            var names = modelHelper.AllProducts.Select(p => p.Model.Name).ToArray();
            this._productIconsService.Initialize(names);
        }

        public NodeIconData GetCachedIconDataForNode(Node node)
        {
            Foundation.ArgumentChecker.ThrowIfNullFast(node);
            var name = this.GetName(node);
            NodeIconData icon;
            if (this._cache.TryGetValue(name, out icon))
            {
                return icon;
            }

            var data = this._productIconsService.GetCachedIconDataByName(name);
            return this.AddCache(name, data);
        }

        public async Task<NodeIconData> GetIconDataForNodeAsync(Node node)
        {
            Foundation.ArgumentChecker.ThrowIfNullFast(node);
            var name = this.GetName(node);
            NodeIconData icon;
            if (this._cache.TryGetValue(name, out icon))
            {
                return icon;
            }

            var data = await this._productIconsService.GetIconDataByNameAsync(name);
            return this.AddCache(name, data);
        }

        private NodeIconData AddCache(string name, string data)
        {
            NodeIconData icon = null;

            // Null or empty data returns null without caching, so a later request for the same
            // name asks the service again.
            if (!string.IsNullOrEmpty(data))
            {
                icon = this._iconParser.GetNodeIcon(data);
                this._cache[name] = icon;
            }

            return icon;
        }

        private string GetName(Node node)
        {
            string result = node.ProductInfo.Ctn;

            // A blank or whitespace-only CTN falls back to the model name.
            if (string.IsNullOrWhiteSpace(result))
            {
                result = node.ProductInfo.Model.Name;
            }


            return result;
        }
    }
}
