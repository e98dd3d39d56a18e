/*
 * Picks the tender text and comment providers for a node by exact type name. The name is the
 * node's product attribute value, or "Default" when that value is missing or empty, followed by
 * the attribute name. No match yields null.
 */
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    internal class TenderTextDataProvidersFactory : ITenderTextDataProvidersFactory
    {
        private const string DefaultProviderPrefix = "Default";
        private const string TenderTextAttributeName = "TenderTextProvider";
        private const string TenderTextCommentAttributeName = "TenderTextCommentProvider";

        private readonly IEnumerable<ITenderTextProvider> _providers;
        private readonly IEnumerable<ITenderTextCommentProvider> _commentProviders;

        public TenderTextDataProvidersFactory(IEnumerable<ITenderTextProvider> providers, IEnumerable<ITenderTextCommentProvider> commentProviders)
        {
            _providers = providers;
            _commentProviders = commentProviders;
        }

        public ITenderTextProvider GetTenderTextProvider(Node node)
        {
            return this.GetProvider(node, TenderTextAttributeName, _providers);
        }

        public ITenderTextCommentProvider GetCommentProvider(Node node)
        {
            return this.GetProvider(node, TenderTextCommentAttributeName, _commentProviders);
        }

        private T GetProvider<T>(Node node, string attributeName, IEnumerable<T> providers)
        {
            var name = GetProviderName(node, attributeName);
            if (string.IsNullOrEmpty(name))
            {
                name = DefaultProviderPrefix;
            }

            // For example, no attribute gives "DefaultTenderTextProvider" or
            // "DefaultTenderTextCommentProvider"; a value of "Custom" gives
            // "CustomTenderTextProvider".
            name += attributeName;

            // Matching uses the concrete type's short name, so namespaces are ignored and the
            // first match in enumeration order wins.
            return providers.FirstOrDefault(p => p.GetType().Name == name);
        }

        private string GetProviderName(Node node, string attributeName)
        {
            // The attribute id is looked up through the node's helper on every call.
            int attributeId = node.RuntimeContext.Helper.GetAttributeId(attributeName);
            if (!node.ProductInfo.Attributes.TryGet(attributeId, out string name))
            {
                return null;
            }

            return name;
        }
    }
}
