/*
 * Defines a systems-BOM template that is exported only as an RTF file and has no grouping. Its
 * filter keeps what the base filter keeps, minus nodes marked to be skipped through the
 * SkipTenderText product attribute. A value of -1 hands that decision to the node's scoped
 * parent-or-self.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model.Imp.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    internal class BomTenderTextTemplate : BaseBomTemplate
    {
        private readonly int _skipTenderTextAttributeId;

        protected override string[] SupportedColumns { get; } =
        {
        };
        public BomTenderTextTemplate(IModelHelper helper)
        {
            ArgumentChecker.ThrowIfNullFast(helper);

            // The attribute id is resolved once here and reused by every filter call.
            _skipTenderTextAttributeId = helper.GetAttributeId("SkipTenderText");
        }

        public override string DisplayName => Resources.TenderTextTemplateName;
        public override string Id => "TenderTextTemplateName";
        public override BomType Type => BomType.SystemsBomV2;
        public override bool SupportsGrouping => false;
        public override BomExportType[] ExportTypes => new[] { BomExportType.RtfFile };

        public override bool Filter(Node node)
        {
            return base.Filter(node) && !SkipFromTenderText(node);
        }

        private bool SkipFromTenderText(Node node)
        {
            var result = false;
            // No attribute, or any value other than 1 or -1 (such as 0), keeps the node.
            if (node.ProductInfo.Attributes.TryGet(_skipTenderTextAttributeId, out int value))
            {
                if (value == 1)
                {
                    result = true;
                }
                else if (value == -1)
                {
                    // check scope ParentOrSelf for SkipTenderText attribute
                    var parentOrSelf = node.RuntimeContext.Helper.GetScopedParentOrSelf(node);
                    if (parentOrSelf != null)
                    {
                        // For -1 the scoped node decides: a parent value of 0 keeps the node,
                        // while any other value or a missing attribute drops it; with no scoped
                        // node the node is kept.
                        result = !parentOrSelf.ProductInfo.Attributes.TryGet(_skipTenderTextAttributeId, out int parentValue) ||
                                 parentValue != 0;
                    }
                }
            }

            return result;
        }
    }
}
