/*
 * Base for formatted text pieces, each with a settable text string.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public abstract class FormattedTextItem
    {
        public string Text
        {
            get;
            set;
        }
    }
}
