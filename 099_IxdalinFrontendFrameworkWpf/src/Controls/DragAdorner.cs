namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;

    	/// <summary>
    	/// A <see cref="System.Windows.Documents.Adorner"/> that can be used to display additional UI elements on top of another.
    	/// </summary>
    	public class DragAdorner : Adorner
    	{
            private readonly ContentPresenter contentPresenter;

            private readonly AdornerLayer adornerLayer;

            private Point position;

    	    /// <summary>
    	    /// Initializes a new instance of the <see cref="DragAdorner"/> class.
    	    /// </summary>
    	    /// <param name="data">The data object used to determine the <see cref="DataTemplate"/>.</param>
    	    /// <param name="dataTemplate">A <see cref="DataTemplate"/> that shows the <paramref name="data"/>.</param>
            /// <param name="adornedElement">The <see cref="UIElement"/> on which this adorner should be overlayed.</param>
            public DragAdorner(object data, DataTemplate dataTemplate, UIElement adornedElement)
                : base(adornedElement)
            {
                // The outermost adorner layer is used so the preview draws above all content, not
                // just above the adorned element's nearest container.
                this.adornerLayer = GetTopVisualAdorner(adornedElement);
                this.contentPresenter = new ContentPresenter
                {
                    Content = data,  
                    ContentTemplate = dataTemplate
                };
                
                // Added right away; the adorner stays visible until Remove is called.
                this.adornerLayer.Add(this);
            }

            /// <summary>
            /// Updates the current position.
            /// </summary>
            /// <param name="left">The left position</param>
            /// <param name="top">The top position</param>
    	    public void UpdatePosition(double left, double top)
            {
                this.position.X = left;
                this.position.Y = top;
                // Makes the layer query GetDesiredTransform again so the new offset takes effect.
                this.adornerLayer?.Update(this.AdornedElement);
            }

            /// <summary>
            /// Detaches the adorner.
            /// </summary>
            public void Remove()
            {
                this.adornerLayer.Remove(this);
            }

            /// <inheritdoc cref="Adorner.GetDesiredTransform"/>
            public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
            {
                // The offset is appended after the layer's own transform, so position is relative
                // to the adorned element's top-left corner.
                return new GeneralTransformGroup
                {
                    Children =
                    {
                        base.GetDesiredTransform(transform), new TranslateTransform(this.position.X, this.position.Y)
                    }
                };
            }

            /// <see cref="FrameworkElement.MeasureOverride"/>
            protected override Size MeasureOverride(Size constraint)
            {
                // The adorner takes exactly the size of the templated content.
                this.contentPresenter.Measure(constraint);
                return this.contentPresenter.DesiredSize;
            }

            /// <see cref="FrameworkElement.ArrangeOverride"/>
            protected override Size ArrangeOverride(Size finalSize)
            {
                this.contentPresenter.Arrange(new Rect(finalSize));
                return finalSize;
            }

            /// <see cref="FrameworkElement.GetVisualChild"/>
            protected override Visual GetVisualChild(int index)
            {
                return this.contentPresenter;
            }

            /// <inheritdoc cref="FrameworkElement.VisualChildrenCount"/>
            protected override int VisualChildrenCount => 1;

            /// <summary>
            /// Walks every visual ancestor and keeps the last layer found, which is the one closest
            /// to the root. Returns null if no ancestor has a layer.
            /// </summary>
            private static AdornerLayer GetTopVisualAdorner(Visual currentElement)
            {
                AdornerLayer result = null;
                Visual currentVisual = currentElement;
                while (currentVisual != null)
                {
                    result = AdornerLayer.GetAdornerLayer(currentVisual) ?? result;
                    currentVisual = VisualTreeHelper.GetParent(currentElement) as Visual;
                    currentElement = currentVisual;
                }

                return result;
            }
        }
}
