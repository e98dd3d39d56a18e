/*
 * Plain data holder that pairs a decorator name with arbitrary content and has no behavior.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.UI.Model
{
    internal class TemplateDecoratorViewModel
    {
        public string DecoratorName { get; set; }

        public object Content { get; set; }
    }
}
