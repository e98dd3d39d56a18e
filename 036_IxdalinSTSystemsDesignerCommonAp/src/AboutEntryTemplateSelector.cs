/*
 * Holds the resource keys of two About entry data templates in a read-only array on a
 * DataTemplateSelector subclass.
 */
using System.Windows;
using System.Windows.Controls;
using TextResources=Ixdalin.ST.SystemsDesigner.Common.Application.UI.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI
{
    public class AboutEntryTemplateSelector : DataTemplateSelector
    {
        private readonly string[] _templates = { "AboutEntryTemplate", "AboutEntryRftTemplate" };
    }
}
