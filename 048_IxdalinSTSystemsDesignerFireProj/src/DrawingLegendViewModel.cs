using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Legend of the system drawing: one node for each product that stands in the current model,
    /// in the order the tree first shows them.
    /// </summary>
    public class DrawingLegendViewModel : IDrawingLegend, INotifyPropertyChanged
    {
        private readonly IRuntime _runtime;
        private readonly IModelHelper _modelHelper;
        private string _templateName;
        private string _legendTemplateAttributeName;

        public DrawingLegendViewModel(IRuntime runtime, IModelHelper modelHelper)
        {
            ArgumentChecker.ThrowIfNullFast(runtime);
            _runtime = runtime;
            _modelHelper = modelHelper;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public IEnumerable<Node> Items
        {
            get
            {
                var root = _runtime.Root;
                if (root == null)
                {
                    return Enumerable.Empty<Node>();
                }

                return _modelHelper.GetChildren(root)
                    .Where(s => s != root && s.ProductInfo != null)
                    .GroupBy(s => s.ProductInfo.Id)
                    .Select(s => s.First())
                    .ToList();
            }
        }

        public string TemplateName
        {
            get => _templateName;
            set
            {
                _templateName = value;
                this.Notify(PropertyChanged, nameof(TemplateName));
                this.Notify(PropertyChanged, nameof(Items));
            }
        }

        public string LegendTemplateAttributeName
        {
            get => _legendTemplateAttributeName;
            set
            {
                _legendTemplateAttributeName = value;
                this.Notify(PropertyChanged, nameof(LegendTemplateAttributeName));
            }
        }

        /// <summary>
        /// Announces the legend's items again after the model changed.
        /// </summary>
        public void Refresh()
        {
            this.Notify(PropertyChanged, nameof(Items));
        }

        public string NetworkingLegendTechnologyEthFoc { get; set; }

        public string NetworkingLegendTechnologyEthCopper { get; set; }

        public string NetworkingLegendTechnologyCan { get; set; }
    }
}
