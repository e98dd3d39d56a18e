/*
 * Supplies display data for a project system node: one fixed image, a title read from the node's
 * "ProjectName" property and shortened by the injected text service, and an empty icon, documents
 * list and availability status.
 */
using System.Collections.ObjectModel;

using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    public class SystemInfoProvider : IInfoProvider
    {
        private readonly IFormatTextService _formatTextService;

        public SystemInfoProvider(IFormatTextService formatTextService)
        {
            this._formatTextService = formatTextService;
        }

        public NodeIconItem GetIcon(Node node)
        {
            return null;
        }

        public NodePhotoItem GetImage(Node node)
        {
            return new NodePhotoItem(PanelInfoProvider.ModularImage);
        }

        public NodeTitleItem GetTitle(Node node)
        {
            ArgumentChecker.ThrowIfNull(() => node);
            // The direct cast throws InvalidCastException if the property holds a non-string
            // value, while a null value passes through as null.
            var projectName = (string)node.PropertyBag.GetProperty("ProjectName");
            projectName = _formatTextService.CutTextIfNeeded(projectName);

            return new NodeTitleItem { Title = projectName, Description = string.Empty };
        }

        public NodeDocumentsList GetNodeDocuments(Node node)
        {
            // A new empty collection is built on each call, so callers never share one list.
            return new NodeDocumentsList(new ObservableCollection<NodeDocumentItem>());
        }

        public string GetAvailabilityStatus(Node node)
        {
            // Systems are always available...
            return string.Empty;
        }
    }
}
