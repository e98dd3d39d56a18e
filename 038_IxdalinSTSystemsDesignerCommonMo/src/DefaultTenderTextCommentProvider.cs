/*
 * Ignores the node and language and returns a FormattedText made with its parameterless
 * constructor.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    internal class DefaultTenderTextCommentProvider : ITenderTextCommentProvider
    {
        public FormattedText GetTenderTextComment(Node node, string languageCode)
        {
            return new FormattedText();
        }
    }
}
