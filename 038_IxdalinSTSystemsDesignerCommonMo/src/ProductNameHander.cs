/*
 * Builds display names for product nodes from their taxonomy aspects, looking up each aspect value
 * in the requested language, or the system language when none is given, and otherwise using the
 * first translation available. Aspects whose value id is "Standard" are dropped and the rest are
 * joined with commas. A per-product integer attribute splits the taxonomy into a leading category
 * part and a trailing brief part. A second attribute lets category and full names borrow text from
 * the scoped parent that the model helper returns. Brief and full names get a suffix from the
 * redundant suffix provider when the helper reports the node as redundant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    internal class ProductNameHander : IProductNameHander
    {
        private const string StandardNotCounted = "Standard";
        private const string NameSeparator = ", ";
        private const string ParentSeparator = " - ";
        private const string FullNameFormat = "{0} ({1})";
        private readonly int _bomCategoryPrefix;
        private readonly int _bomCategoryFromParentAttribute;
        private readonly IModelHelper _helper;
        private readonly IRedundantSuffixProvider _redundantSuffixProvider;
        private readonly string _systemLanguage;

        public ProductNameHander(IModelHelper helper, ILanguageService languageService, IRedundantSuffixProvider redundantSuffixProvider)
        {
            _helper = helper;
            _redundantSuffixProvider = redundantSuffixProvider;
            _systemLanguage = languageService.SystemLanguage.Key;

            // Attribute ids are resolved once here, so every later lookup uses an integer id
            // rather than a name.
            _bomCategoryPrefix = _helper.GetAttributeId("BomCategoryPrefix");
            _bomCategoryFromParentAttribute = _helper.GetAttributeId("BomCategoryFromParent");
        }

        public string GetBriefName(Node node, string language = null)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            // With prefix 2 and aspects A, B, C, D, the brief name uses C and D and the category
            // name uses A and B. Standard values are removed only after the split, so they still
            // count toward the prefix.
            var skip = GetTaxonomy(node).Skip(GetCategoryPrefix(node.ProductInfo));

            var result = Join(ExcludeStandard(skip), language ?? _systemLanguage);
            // The suffix provider receives the caller's language as given, which may be null.
            result = AddRedundantSuffixIfNeeded(node, language, result);

            return result;
        }

        public string GetCategoryName(Node node, string language = null)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            var taxonomy = GetTaxonomy(node).Take(GetCategoryPrefix(node.ProductInfo));
            string name = Join(ExcludeStandard(taxonomy), language ?? _systemLanguage);
            // When the node has the parent attribute, its category text can be replaced by, or
            // prefixed with, the parent's category name.
            if (node.ProductInfo.Attributes.ContainsInt(_bomCategoryFromParentAttribute))
            {
                Node parent = _helper.GetScopedParentOrSelf(node);
                // ReferenceEquals stops endless recursion when the helper returns the node itself.
                if (parent != null && !ReferenceEquals(parent, node))
                {
                    string parentName = GetCategoryName(parent, language);
                    if (!string.IsNullOrEmpty(parentName))
                    {
                        // A node of type Scope, or one with no category text of its own, shows
                        // only the parent's category.
                        if (string.IsNullOrEmpty(name) || node.ProductInfo.Model.Type == ProductTypes.Scope)
                        {
                            return parentName;
                        }

                        return parentName + ParentSeparator + name;
                    }

                    // If the parent yields no category name, only the node's first aspect is used,
                    // whatever the prefix says.
                    return Join(ExcludeStandard(GetTaxonomy(node).Take(1)), language ?? _systemLanguage);
                }

                // A node that is not rooted takes its category name from its temporary parent, if
                // it has one.
                if (string.IsNullOrEmpty(name) && !node.IsRooted)
                {
                    Node temporaryParent = node.TemporaryParent;
                    if (temporaryParent != null)
                    {
                        return GetCategoryName(temporaryParent, language);
                    }
                }
            }

            return name;
        }

        public string GetFullName(Node node, string language = null)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            var result = Join(ExcludeStandard(GetTaxonomy(node)), language);
            result = AddRedundantSuffixIfNeeded(node, language, result);
            
            // The attribute must be present and greater than zero before parent text is added in
            // parentheses.
            if (node.ProductInfo.Attributes.TryGet(_bomCategoryFromParentAttribute, out int children)
                && children > 0)
            {
                Node parent = _helper.GetScopedParentOrSelf(node);
                if (parent != null)
                {
                    var parentPrefix = GetCategoryPrefix(parent.ProductInfo);
                    // This takes the parent's last category aspect. With prefix 2, Skip(1).Take(1)
                    // gives the second aspect, so the result is "X, Y (B)". If that aspect is
                    // Standard, result2 is empty and the name stays unchanged.
                    var result2 = Join(ExcludeStandard(GetTaxonomy(parent).Skip(parentPrefix - 1).Take(1)), language);

                    if (!string.IsNullOrEmpty(result2))
                    {
                        return string.Format(FullNameFormat, result, result2);
                    }
                }
            }

            return result;
        }

        public string GetCtn(Node node)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            var result = node.ProductInfo.Ctn;
            // The suffix comes from the node's property bag under "CtnSuffix" and is appended with
            // no separator.
            return AddSuffix(node, "CtnSuffix", result);
        }

        public string GetCommonName(IEnumerable<ProductInfo> nodes, bool brief)
        {
            // Finds the longest leading run of value ids that all products share. For example, [a,
            // b, c] and [a, b, d] give lastCommon 2, so the result is "a, b". At least one product
            // is needed, because the first list is the reference.
            List<List<TaxonomyAspect>> aspects = nodes
                .Select(s => ExcludeStandard(s.Taxonomy.Aspects.Skip(brief ? GetCategoryPrefix(s) : 0)).ToList())
                .ToList();
            var list = aspects[0];
            int lastCommon = 0;
            for (; lastCommon < list.Count; lastCommon++)
            {
                if (aspects.Any(s => s.Count <= lastCommon || s[lastCommon].ValueId != list[lastCommon].ValueId))
                {
                    break;
                }
            }

            // Display text comes from the first product in the system language.
            return Join(list.Take(lastCommon), null);
        }

        public string GetNameByAspects(Node node, params string[] aspects)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            return GetNameByAspects(_systemLanguage, node, aspects);
        }

        public string GetNameByAspects(string language, Node node, params string[] aspects)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            return GetNameByAspects(language, node.ProductInfo, aspects);
        }

        public string GetNameByAspects(ProductInfo product, params string[] aspects)
        {
            return GetNameByAspects(_systemLanguage, product, aspects);
        }

        public string GetNameByAspects(string language, ProductInfo product, params string[] aspects)
        {
            ArgumentChecker.ThrowIfNullFast(product);
            if (product.Taxonomy == null)
            {
                return string.Empty;
            }

            // The output follows taxonomy order, not the order of the aspect ids passed in. Ids
            // that do not match any aspect are ignored.
            IEnumerable<TaxonomyAspect> projection = product.Taxonomy.Aspects.Where(t => aspects.Contains(t.AspectId));
            return Join(projection, language);
        }

        private int GetCategoryPrefix(ProductInfo productInfo)
        {
            // Without the attribute the prefix is 1, so by default only the first aspect is the
            // category.
            if (!productInfo.Attributes.TryGet(_bomCategoryPrefix, out int prefix))
            {
                return 1;
            }

            return prefix;
        }

        private string AddSuffix(Node node, string suffix, string result)
        {
            var suffixLocalized = node.PropertyBag.GetProperty<string>(suffix);
            return AddSuffixLocalizedToText(suffixLocalized, result);
        }

        private string AddSuffixLocalizedToText(string suffixLocalized, string result)
        {
            if (!string.IsNullOrEmpty(suffixLocalized))
            {
                result += suffixLocalized;
            }

            return result;
        }

        private IEnumerable<TaxonomyAspect> GetTaxonomy(Node node)
        {
            if (node.ProductInfo.Taxonomy == null)
            {
                return Enumerable.Empty<TaxonomyAspect>();
            }

            return node.ProductInfo.Taxonomy.Aspects;
        }

        private IEnumerable<TaxonomyAspect> ExcludeStandard(IEnumerable<TaxonomyAspect> source)
        {
            // Value ids are compared by exact, case-sensitive equality.
            return source.Where(s => s.ValueId != StandardNotCounted);
        }

        private string Join(IEnumerable<TaxonomyAspect> toJoin, string language = null)
        {
            return string.Join(NameSeparator, toJoin.Select(s => GetValueDisplay(s.ValueDisplays, language ?? _systemLanguage)));
        }

        private string GetValueDisplay(Dictionary<string, string> values, string language)
        {
            if (values.ContainsKey(language))
            {
                return values[language];
            }

            // If the language is absent, the first entry in dictionary enumeration order is used,
            // and an empty dictionary makes First throw.
            return values.Values.First();
        }

        private string AddRedundantSuffixIfNeeded(Node node, string language, string name)
        {
            if (_helper.IsRedundant(node))
            {
                name = _redundantSuffixProvider.JoinSuffix(node, name, language);
            }

            return name;
        }
    }
}
