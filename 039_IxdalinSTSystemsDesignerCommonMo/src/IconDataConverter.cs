/*
 * Turns NodeIconData into a Canvas of Path shapes by walking its tree of icon parts recursively.
 * Each part becomes a Geometry and is transformed by its own transform and those of its enclosing
 * parts. Geometries that share the same fill and stroke strings are unioned, so the result has one
 * Path per colour pair. Fill is inherited from the enclosing part when a part has none, but stroke
 * is not. Pure white and the default black are not baked in as brushes; they are bound to
 * IconsExtension properties on each Path, so the icon can be recoloured.
 */
using Ixdalin.ST.SystemsDesigner.Common.UI;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.UI
{
    using Transform = System.Windows.Media.Transform;

    public class IconDataConverter : IValueConverter
    {
        /// <summary>
        /// Black is the starting fill for top-level parts and also marks colours that bind to
        /// IconsExtension.ColorProperty.
        /// </summary>
        private const string DefaultForeground = "#000000";

        private readonly TransformConverter _transformConverter = new TransformConverter();
        private readonly BrushConverter _brushConverter = new BrushConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A Canvas is returned even when the value is not NodeIconData; it is then simply
            // empty.
            Canvas icon = new Canvas();
            NodeIconData data = value as NodeIconData;
            if (data != null)
            {
                icon.Height = data.Height;
                icon.Width = data.Width;
                icon.ClipToBounds = true;
                // The key is the pair (fill, stroke), and every part with that pair is merged into
                // one geometry.
                Dictionary<Tuple<string, string>, Geometry> combained = new Dictionary<Tuple<string, string>, Geometry>();
                foreach (object part in data.Parts)
                {
                    AddPartToGeometry(part as IconPart, DefaultForeground, combained);
                }
                foreach (KeyValuePair<Tuple<string, string>, Geometry> geometry in combained)
                {
                    icon.Children.Add(ConvertToPath(geometry.Value, geometry.Key));
                }
            }

            return icon;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The converter works in one direction only.
            throw new InvalidOperationException();
        }


        private Path ConvertToPath(Geometry g, Tuple<string, string> colors)
        {
            Path p = new Path() { Data = g };
            SetShapeColor(p, colors.Item1, false);
            SetShapeColor(p, colors.Item2, true);
            return p;
        }

        /// <summary>
        /// Builds this part's geometries in a local dictionary, applies this part's transform to
        /// all of them, then merges them into the caller's storage by colour pair.
        /// </summary>
        private void AddPartToGeometry(IconPart partData, string parentForeground, Dictionary<Tuple<string, string>, Geometry> storage)
        {
            if(partData == null)
            {
                return;
            }

            Tuple<string, string> colors = GetColorsData(partData, parentForeground);

            Dictionary<Tuple<string, string>, Geometry> localParts = new Dictionary<Tuple<string, string>, Geometry>();
            if (partData is IconGeometryPart geometryData)
            {
                foreach (object part in geometryData.Parts)
                {
                    // Child parts inherit this group's fill, and they are collected locally so
                    // that the group's transform applies to every one of them.
                    AddPartToGeometry(part as IconPart, colors.Item1, localParts);
                }
            }
            else if (partData is IconEllipsePart ellipseData)
            {
                localParts.Add(colors, new EllipseGeometry(ellipseData.Center, ellipseData.RadiusX, ellipseData.RadiusY));
            }
            else if (partData is IconPathPart pathData)
            {
                localParts.Add(colors, Geometry.Parse(pathData.Data));
            }
            else if (partData is BasePointsListPart pointData)
            {
                StreamGeometry geometry = new StreamGeometry();
                using (StreamGeometryContext ctx = geometry.Open())
                {
                    // The figure is always filled, and only a polygon closes back to its first
                    // point. Segments are stroked only when a stroke colour is set.
                    ctx.BeginFigure(pointData.Points[0], true, partData is IconPolygonPart);
                    ctx.PolyLineTo(pointData.Points.Skip(1).ToArray(), !string.IsNullOrEmpty(colors.Item2), false);
                }
                localParts.Add(colors, geometry);
            }
            else if (partData is IconRectanglePart rectData)
            {
                localParts.Add(colors, new RectangleGeometry(new Rect(rectData.X, rectData.Y, rectData.Width, rectData.Height)));
            }
            else if (partData is IconUsePart svgData)
            {
                AddPartToGeometry(svgData.LinkedPart as IconPart, colors.Item1, localParts);
            }

            Transform transform = (Transform)_transformConverter.Convert(partData.Transform, typeof(Transform), null, CultureInfo.CurrentCulture);
            foreach (KeyValuePair<Tuple<string, string>, Geometry> part in localParts)
            {
                Geometry finalPart = null;
                if (transform != null)
                {
                    // Geometries merged from inner parts are frozen at the step below and cannot
                    // take a new Transform, so a clone is changed instead.
                    finalPart = part.Value.Clone();
                    if (finalPart.Transform == null)
                    {
                        finalPart.Transform = transform;
                    }
                    else
                    {
                        // The inner transform comes first in the group, then this part's. For
                        // example, a child translate of 10 in X inside a parent scale of 2 maps
                        // x=0 to 10 and then to 20.
                        TransformGroup transformGroup = new TransformGroup();
                        transformGroup.Children.Add(finalPart.Transform);
                        transformGroup.Children.Add(transform);
                        finalPart.Transform = transformGroup;
                    }

                    finalPart.Freeze();
                }
                else
                {
                    finalPart = part.Value;
                }

                if (storage.ContainsKey(part.Key))
                {
                    //uniting all geomerty part with same colors in one geometry part
                    storage[part.Key] = Geometry.Combine(storage[part.Key], finalPart, GeometryCombineMode.Union, null); // Geometry.Combine 基于 PathGeometry 的新实例，将两个现有 Geometry 对象合并为一个几何图形。
                }
                else
                {
                    storage.Add(part.Key, finalPart);
                }
            }
        }

        private Tuple<string, string> GetColorsData(IconPart partData, string parentForeground)
        {
            // With parent fill "#000000", a part with an empty Foreground gets "#000000", while
            // its own Stroke is used unchanged, even if it is empty.
            string foreground = string.IsNullOrEmpty(partData.Foreground) ? parentForeground : partData.Foreground;
            return new Tuple<string, string>(foreground, partData.Stroke);
        }

        private void SetShapeColor(Shape shape, string color, bool isStroke)
        {
            DependencyProperty target = isStroke ? Shape.StrokeProperty : Shape.FillProperty;

            // The match is on the exact string, so only upper-case "#FFFFFF" binds to the
            // background property.
            if (color == "#FFFFFF")
            {
                SetColorBinding(shape, target, IconsExtension.BackgroundProperty);
                return;
            }

            if (IsChangeableColor(color, isStroke))
            {
                SetColorBinding(shape, target, IconsExtension.ColorProperty);
            }
            else if (!string.IsNullOrEmpty(color))
            {
                // Any other non-empty colour string is parsed once into a fixed brush.
                Brush brush = (Brush)_brushConverter.ConvertFromString(color);
                if (isStroke)
                {
                    shape.Stroke = brush;
                }
                else
                {
                    shape.Fill = brush;
                }
            }
        }

        private bool IsChangeableColor(string color, bool isStroke)
        {
            // An empty fill or "#000000" counts as changeable, but an empty stroke does not, so an
            // empty stroke leaves Stroke unset.
            return (string.IsNullOrEmpty(color) && !isStroke) || color == DefaultForeground;
        }

        private void SetColorBinding(Shape control, DependencyProperty target, DependencyProperty source)
        {
            // The binding reads the IconsExtension value set on the Path itself, so the shape's
            // colour follows that property rather than a fixed brush.
            Binding binding = new Binding()
            {
                RelativeSource = new RelativeSource(RelativeSourceMode.Self),
                Path = new PropertyPath(source)
            };
            control.SetBinding(target, binding);
        }
    }
}
