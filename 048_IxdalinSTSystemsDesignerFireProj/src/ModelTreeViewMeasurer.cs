namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using Ixdalin.ST.SystemsDesigner.Common.Model;
    using Ixdalin.ST.SystemsDesigner.Common.UI.Model;
    using global::Ixdalin.ST.SystemsDesigner.Foundation;

    /// <summary>
    /// Calculates item sizes for a given view model.
    /// </summary>
    /// <seealso cref="IModelTreeViewMeasurer" />
    public class ModelTreeViewMeasurer : IModelTreeViewMeasurer
    {
        #region Constants

        private const double DefaultNodeHeight = 100;

        private const double DefaultNodeWidth = 100;

        private const double DefaultLegendItemHeaderHeight = 50;

        private const double DefaultLegendItemHeight = 50;

        private const double DefaultLegendItemWidth = 300;
        #endregion

        #region Fields
        private readonly Size _defaultNodeSize = new Size(DefaultNodeWidth, DefaultNodeHeight);

        private readonly Size _emptyNodeSize = new Size(0, 0);

        private readonly List<Lazy<INodeViewMeasurer, NamedMetadata>>
            _measurers;

        private bool _isDrawing;

        private int _templateId = -1;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ModelTreeViewMeasurer"/> class.
        /// </summary>
        /// <param name="measurers">The measurers.</param>
        /// <param name="isDrawing">if set to <c>true</c> [is drawing].</param>
        public ModelTreeViewMeasurer(
            IEnumerable<Lazy<INodeViewMeasurer,
            NamedMetadata>> measurers,
            bool isDrawing)
        {
            this._measurers = measurers.ToList();
            this._isDrawing = isDrawing;
        }
        #endregion

        #region Interface Implementation

        #region IModelTreeViewMeasurer implementation

        /// <summary>
        /// Measures the item size with templates used.
        /// </summary>
        /// <param name="item">item.</param>
        /// <returns>size.</returns>
        public Size MeasureItemSize(object item)
        {
            // Items that are neither nodes nor legends get the default 100x100 size.
            Size size = this._defaultNodeSize;

            if (item is Node node)
            {
                INodeViewMeasurer measurer = this.GetMeasurer(node);
                if (measurer != null)
                {
                    size = measurer.Measure(node, this);
                }
                else if (this.GetViewTemplateName(node) == null)
                {
                    // put this here to avoid looking for a measurer later
                    size = this._emptyNodeSize;
                }
            }
            else if (item is IDrawingLegend legend)
            {
                // The header plus one fixed row per item; for example, 3 items give 50 + 3*50 =
                // 200 high and 300 wide.
                double height = DefaultLegendItemHeaderHeight + (legend.Items.Count() * DefaultLegendItemHeight);
                size = new Size(DefaultLegendItemWidth, height);
            }
            return size;
        }

        #endregion
        #endregion

        #region Methods

        private INodeViewMeasurer GetMeasurer(Node node)
        {
            string templateName = this.GetViewTemplateName(node);
            if (this._isDrawing)
            {
                // Drawing mode looks for measurers registered under the template name plus
                // "Drawing", so a drawing needs its own measurer entry.
                templateName = templateName + "Drawing";
            }
            return this._measurers.FirstOrDefault(l => l.Metadata.Name == templateName)?.Value;
        }

        private string GetViewTemplateName(Node node)
        {
            string result = null;

            // The attribute id is resolved once from the first node measured and reused for every
            // later node.
            if (this._templateId < 0)
            {
                this._templateId = node.RuntimeContext.Helper.GetAttributeId("ViewTemplate");
            }

            // If the product does not contain the attribute, then we don't get a match. -> Don't draw it
            node.ProductInfo.Attributes.TryGet(this._templateId, out result);
            return result;
        }
        #endregion
    }
}
