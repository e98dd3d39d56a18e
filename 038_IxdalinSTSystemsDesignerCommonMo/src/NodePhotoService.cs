/*
 * Resolves a photo for a model node by a lookup name and keeps non-empty results per name. The
 * constructor collects every product model name, plus every ordered pair of
 * ProductCombinationNaming attribute values formatted as Combined_a_b, and passes that list to the
 * photo service's Initialize. Both lookup methods get the name from GetName and answer from the
 * two dictionaries when the name is known. Otherwise they ask the photo service and route its
 * answer through AddCache.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading.Tasks;
	using Ixdalin.ST.SystemsDesigner.Common.PIM;
	using Ixdalin.ST.SystemsDesigner.Foundation;

	internal class NodePhotoService : INodePhotoService
	{
		private const string CombinedNameFormat = "Combined_{0}_{1}";
		private readonly IProductPhotosService _productPhotosService;
		private readonly IModelHelper _modelHelper;
		private readonly int _productCombinationAttributeId;
		/// <summary>
		/// Names map to image ids and ids map to bytes, so names that share an image id share one
		/// stored byte array. A later add under the same id replaces the bytes.
		/// </summary>
		private readonly Dictionary<string, string> _nameToId = new Dictionary<string, string>();
		private readonly Dictionary<string, byte[]> _idToContent = new Dictionary<string, byte[]>();

		public NodePhotoService(IProductPhotosService productPhotosService, IModelHelper modelHelper)
		{
			_productPhotosService = productPhotosService;
			_modelHelper = modelHelper;

			_productCombinationAttributeId = modelHelper.GetAttributeId("ProductCombinationNaming");

			var names = new List<string>();
			var combination = new HashSet<string>();

			foreach (var p in modelHelper.AllProducts)
			{
				names.Add(p.Model.Name);

				if (p.Attributes.TryGet(_productCombinationAttributeId, out string attributeValue))
				{
					combination.Add(attributeValue);
				}
			}

			// Pairs include each value with itself and both orders, so n distinct values add n*n
			// names; e.g. values A and B add Combined_A_A, Combined_A_B, Combined_B_A and
			// Combined_B_B.
			foreach (var c1 in combination)
			{
				foreach (var c2 in combination)
				{
					names.Add(string.Format(CombinedNameFormat, c1, c2));
				}
			}

			_productPhotosService.Initialize(names.ToArray());
		}

		public Tuple<string, byte[]> GetCachedPhotoDataForNode(Node node)
		{
			ArgumentChecker.ThrowIfNullFast(node);
			var name = this.GetName(node);

			if (_nameToId.TryGetValue(name, out var imageId))
			{
				return new Tuple<string, byte[]>(imageId, _idToContent[imageId]);
			}

			// new entry - may be null
			var result = _productPhotosService.GetCachedPhotoDataByName(name);
			return this.AddCache(name, result);
		}

		public async Task<Tuple<string, byte[]>> GetPhotoDataForNodeAsync(Node node)
		{
			ArgumentChecker.ThrowIfNullFast(node);
			var name = this.GetName(node);

			if (_nameToId.TryGetValue(name, out var imageId))
			{
				return new Tuple<string, byte[]>(imageId, _idToContent[imageId]);
			}

			// new entry - may be null
			var result = await _productPhotosService.GetPhotoDataByNameAsync(name);
			return this.AddCache(name, result);
		}

		private Tuple<string, byte[]> AddCache(string name, Tuple<string, byte[]> result)
		{
			// Null results and empty byte arrays are returned but not stored, so the next call for
			// that name asks the photo service again.
			if (result != null && result.Item2.Length > 0)
			{
				_nameToId[name] = result.Item1;
				_idToContent[result.Item1] = result.Item2;
			}

			return result;
		}

		private string GetName(Node node)
		{
			if (node.ProductInfo.Attributes.TryGet(_productCombinationAttributeId, out string productNaming))
			{
				// A combined name is built only when the node carries the naming attribute and an
				// in-scope child also reports it through ContainsString; e.g. node value X and
				// child value Y give Combined_X_Y.
				var alternativeNode = _modelHelper.GetInScopeChildren(node).FirstOrDefault(c => c.ProductInfo.Attributes.ContainsString(_productCombinationAttributeId));

				if (alternativeNode != null)
				{
					alternativeNode.ProductInfo.Attributes.TryGet(_productCombinationAttributeId, out string alternativeName);

					return string.Format(CombinedNameFormat, productNaming, alternativeName);
				}
			}

			// Otherwise Ctn is used, falling back to the model name when Ctn is null, empty or
			// whitespace.
			var result = node.ProductInfo.Ctn;

			if (string.IsNullOrWhiteSpace(result))
			{
				result = node.ProductInfo.Model.Name;
			}

			return result;
		}
	}
}
