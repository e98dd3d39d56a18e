/*
 * Turns SVG markup into a NodeIconData: the root viewBox gives the size, and each supported child
 * element becomes an Icon*Part carrying its transform, fill and stroke. GetNodeIcon loads the
 * text, takes the root's defs node and fills _styles from its style block before any part is
 * built. Only then does ParseParts walk the tree recursively through CreatePart. The defs node is
 * passed down so that use elements can be resolved. Colors and display fall back from inline
 * attributes to the class rules in _styles. Any unknown element aborts the whole parse with
 * SvgIconParserException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
   public class SvgIconParser : IIconParser
   {
      #region Nested Types

      /// <summary>
      /// One rule from the root style block: Name is the class name with its leading dot removed,
      /// and Data maps each property to its value as written, without trimming.
      /// </summary>
      private class SvgStyle
      {
         #region Public Properties

         public string Name { get; set; }

         public Dictionary<string, string> Data { get; set; }
         #endregion Public Properties
      }

      #endregion Nested Types

      #region Constants

      private const string Root = "svg";
      private const string Defs = "defs";

      private const string GeometryPart = "g";
      private const string PathPart = "path";
      private const string PathData = "d";
      private const string RectanglePart = "rect";
      private const string PolygonPart = "polygon";
      private const string PolylinePart = "polyline";
      private const string PolygonPoints = "points";

      // Transform
      private const string Transform = "transform";

      // Mask
      private const string Mask = "mask";

      private const string Use = "use";
      private const string UseLink = "xlink:href";

      private const string Viewbox = "viewBox";

      // Attribute
      private const string ForegroundColor = "fill";

      private const string StrokeColor = "stroke";
      private const string Class = "class";

      private const string Style = "style";

      private const string EllipsePart = "ellipse";
      private const string CirclePart = "circle";
      private const string EllipseCx = "cx";
      private const string EllipseCy = "cy";
      private const string EllipseRx = "rx";
      private const string EllipseRy = "ry";
      private const string CircleR = "r";
      private const string DisplayAttribute = "display";
      private const string NoneValue = "none";
      private const string Title = "title";
      private const string Desc = "desc";
      #endregion Constants

      #region Fields

      /// <summary>
      /// Maps class names to their rules for the icon being parsed, and is replaced on every
      /// GetNodeIcon call. ResolveAttributeFromClass reads it, and SkipNode reaches it through
      /// HasDisplayNone, so it must be set before any part is created.
      /// </summary>
      private Dictionary<string, SvgStyle> _styles;
      #endregion Fields

      #region Public Methods

      /// <summary>
      /// LoadXml throws XmlException on malformed text. Size comes from the document element, while
      /// the parts come from the first svg element found anywhere in the document.
      /// </summary>
      public NodeIconData GetNodeIcon(string data)
      {
         var result = new NodeIconData();

         var doc = new XmlDocument();
         doc.LoadXml(data);

         // A viewBox of "0 0 24 16" gives Width 24 and Height 16.
         var sizes = ReadSize(doc.DocumentElement);
         result.Width = sizes.Item1;
         result.Height = sizes.Item2;

         var rootNodes = doc.GetElementsByTagName(Root);
         if (rootNodes.Count > 0)
         {
            var defs = GetDefs(rootNodes[0]);
            // Must run before ParseParts, because class-based fill, stroke and display lookups
            // read _styles while parts are created.
            _styles = GetStyles(rootNodes[0]);

            ((List<object>)result.Parts).AddRange(ParseParts(rootNodes[0], defs));
         }

         return result;
      }
      #endregion Public Methods

      #region Private Methods

      /// <summary>
      /// Splits on single spaces and keeps only the third and fourth numbers, ignoring min-x and
      /// min-y. A missing viewBox gives (0, 0). So does a comma-separated one such as "0,0,24,16",
      /// because it splits into a single piece.
      /// </summary>
      private Tuple<double, double> ReadSize(XmlNode node)
      {
         var viewbox = ReadAttribute(node, Viewbox);
         if (!string.IsNullOrEmpty(viewbox))
         {
            var parts = viewbox.Split(' ');
            if (parts.Length >= 4)
            {
               var width = double.Parse(parts[2], CultureInfo.InvariantCulture);
               var height = double.Parse(parts[3], CultureInfo.InvariantCulture);
               return new Tuple<double, double>(width, height);
            }
         }

         return new Tuple<double, double>(0, 0);
      }

      /// <summary>
      /// Looks only at direct children of the root, so a defs nested inside a g is not found.
      /// Returns null when there is none.
      /// </summary>
      private XmlNode GetDefs(XmlNode root)
      {
         foreach (XmlNode node in root.ChildNodes)
         {
            if (node.Name == Defs)
            {
               return node;
            }
         }

         return null;
      }

      /// <summary>
      /// Only the first style child is read. Its text is cut into rules at newline-tab pairs.
      /// ToDictionary throws ArgumentException if two rules share a class name.
      /// </summary>
      private Dictionary<string, SvgStyle> GetStyles(XmlNode root)
      {
         foreach (XmlNode node in root.ChildNodes)
         {
            if (node.Name == Style)
            {
               var lines = node.InnerText.Split(new[] { "\n\t" }, StringSplitOptions.RemoveEmptyEntries).Select(ParseStyle);
               return lines.ToDictionary(key => key.Name, v => v);
            }
         }

         return new Dictionary<string, SvgStyle>();
      }

      private SvgStyle ParseStyle(string text)
      {
         // Trims newlines and the leading dot, then splits on braces. ".st0{fill:#FFF;}" becomes
         // ["st0", "fill:#FFF;"], which yields Data {fill: "#FFF"}. An empty body such as "st0{}"
         // leaves one block and so an empty Data.
         var blocks = text.Trim(new char[] { '\n', '.' }).Split(new[] { '{', '}' }, StringSplitOptions.RemoveEmptyEntries);
         var result = new SvgStyle { Name = blocks[0] };

         if (blocks.Length != 2)
         {
            result.Data = new Dictionary<string, string>();
         }
         else
         {
            result.Data = blocks[1].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
               .Select(s => ParsePair(s, ':'))
               .ToDictionary(k => k.Item1, v => v.Item2);
         }

         return result;
      }

      /// <summary>
      /// "fill:red" gives (fill, red). A piece with no separator, or with more than one, such as
      /// "a:b:c", keeps only the first part as key with a null value.
      /// </summary>
      private Tuple<string, string> ParsePair(string text, char separator)
      {
         var parts = text.Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries);
         if (parts.Length != 2)
         {
            return new Tuple<string, string>(parts[0], null);
         }

         return new Tuple<string, string>(parts[0], parts[1]);
      }

      /// <summary>
      /// Compares only direct children of defs by their id attribute. Returns null when defs is
      /// absent or no id matches.
      /// </summary>
      private XmlNode GetDefById(XmlNode defsNode, string id)
      {
         if (defsNode != null)
         {
            foreach (XmlNode node in defsNode.ChildNodes)
            {
               if (node.Attributes != null && node.Attributes["id"]?.Value == id)
               {
                  return node;
               }
            }
         }

         return null;
      }

      /// <summary>
      /// A lazy iterator that callers consume at once with AddRange. Nulls from skipped, ignored or
      /// non-element nodes are dropped, so text and comment nodes leave no gap.
      /// </summary>
      private IEnumerable<object> ParseParts(XmlNode node, XmlNode definitions)
      {
         foreach (XmlNode part in node.ChildNodes)
         {
            var partObject = CreatePart(part, definitions);
            if (partObject != null)
            {
               yield return partObject;
            }
         }
      }

      private object CreatePart(XmlNode partNode, XmlNode definitions)
      {
         object result = null;
         // Masks, masked elements and elements hidden with display none are dropped together with
         // their whole subtree, before their name is even checked.
         if (partNode.NodeType == XmlNodeType.Element && !SkipNode(partNode))
         {
            switch (partNode.Name)
            {
               // Skip these nodes - not supported or not needed.
               case Defs:
               case Desc:
               case Style:
               case Title:
                  break;

               case GeometryPart:
                  result = ParseGeometry(partNode, definitions);
                  break;

               case PolygonPart:
                  result = ParsePolygon(partNode);
                  break;

               case PolylinePart:
                  result = ParsePolyline(partNode);
                  break;

               case PathPart:
                  result = ParsePath(partNode);
                  break;

               case CirclePart:
                  result = ParseCircle(partNode);
                  break;

               case EllipsePart:
                  result = ParseEllipse(partNode);
                  break;

               case Use:
                  result = ParseUse(partNode, definitions);
                  break;

               case RectanglePart:
                  result = ParseRectangle(partNode);
                  break;

               // Every element name not listed above fails the whole icon instead of being
               // ignored.
               default:
                  throw new SvgIconParserException("Unknown part of icon: " + partNode.Name);
            }
         }

         return result;
      }

      private object ParseUse(XmlNode useNode, XmlNode definitions)
      {
         // An href of "#shape1" looks up the def with id "shape1".
         var link = useNode.Attributes[UseLink].Value.TrimStart('#');

         var linkedNode = GetDefById(definitions, link);
         var result = new IconUsePart();
         FillAttributes(useNode, result);

         // The linked def goes back through CreatePart, so it can be a g holding further parts or
         // uses. A def that SkipNode rejects, or an id with no match, leaves LinkedPart null. The
         // use node's own transform and colors stay on the IconUsePart.
         result.LinkedPart = linkedNode != null ? CreatePart(linkedNode, definitions) : null;
         return result;
      }

      private IconGeometryPart ParseGeometry(XmlNode geometryNode, XmlNode definitions)
      {
         var result = new IconGeometryPart();

         ((List<object>)result.Parts).AddRange(ParseParts(geometryNode, definitions));
         FillAttributes(geometryNode, result);

         return result;
      }

      private IconRectanglePart ParseRectangle(XmlNode rectangleNode)
      {
         var result = new IconRectanglePart();

         // A missing coordinate or size reads as empty and becomes 0. Corner radii are not read.
         result.X = ParseDouble(ReadAttribute(rectangleNode, "x"));
         result.Y = ParseDouble(ReadAttribute(rectangleNode, "y"));
         result.Width = ParseDouble(ReadAttribute(rectangleNode, "width"));
         result.Height = ParseDouble(ReadAttribute(rectangleNode, "height"));

         FillAttributes(rectangleNode, result);

         return result;
      }

      private IconPolygonPart ParsePolygon(XmlNode polygonNode)
      {
         var result = new IconPolygonPart();

         var pointsValue = ReadAttribute(polygonNode, PolygonPoints);
         var coordinates = ReadDoubles(pointsValue);

         // "0,0 10,0 10,5" gives six numbers and three points. With an odd count, integer division
         // drops the last number, so five numbers give two points.
         for (var index = 0; index < coordinates.Count / 2; index++)
         {
            result.Points.Add(new System.Windows.Point(coordinates[index * 2], coordinates[(index * 2) + 1]));
         }

         FillAttributes(polygonNode, result);

         return result;
      }

      private IconPolylinePart ParsePolyline(XmlNode polylineNode)
      {
         var result = new IconPolylinePart();

         var pointsValue = ReadAttribute(polylineNode, PolygonPoints);
         var coordinates = ReadDoubles(pointsValue);

         for (var index = 0; index < coordinates.Count / 2; index++)
         {
            result.Points.Add(new System.Windows.Point(coordinates[index * 2], coordinates[(index * 2) + 1]));
         }

         FillAttributes(polylineNode, result);

         return result;
      }

      private IconEllipsePart ParseEllipse(XmlNode node)
      {
         var result = new IconEllipsePart();

         var cx = ReadAttribute(node, EllipseCx);
         var cy = ReadAttribute(node, EllipseCy);
         var rx = ReadAttribute(node, EllipseRx);
         var ry = ReadAttribute(node, EllipseRy);

         result.Center = new System.Windows.Point(ParseDouble(cx), ParseDouble(cy));
         result.RadiusX = ParseDouble(rx);
         result.RadiusY = ParseDouble(ry);

         FillAttributes(node, result);

         return result;
      }

      private IconEllipsePart ParseCircle(XmlNode node)
      {
         var result = new IconEllipsePart();

         var cx = ReadAttribute(node, EllipseCx);
         var cy = ReadAttribute(node, EllipseCy);
         var r = ReadAttribute(node, CircleR);

         // A circle becomes an ellipse whose RadiusY is copied from RadiusX.
         result.Center = new System.Windows.Point(ParseDouble(cx), ParseDouble(cy));
         result.RadiusX = ParseDouble(r);
         result.RadiusY = result.RadiusX;

         FillAttributes(node, result);

         return result;
      }

      private IconPathPart ParsePath(XmlNode pathNode)
      {
         // The d string is stored unparsed, and is empty when the attribute is missing.
         var result = new IconPathPart { Data = ReadAttribute(pathNode, PathData) };

         FillAttributes(pathNode, result);

         return result;
      }

      /// <summary>
      /// Shared by every shape, use and group, so each part gets the same transform and color
      /// resolution.
      /// </summary>
      private void FillAttributes(XmlNode sourceNode, IconPart targetPart)
      {
         targetPart.Transform = ParseTransform(sourceNode);
         targetPart.Foreground = ReadForegroundColor(sourceNode);
         targetPart.Stroke = ReadStrokeColor(sourceNode);
      }

      private Transform ParseTransform(XmlNode node)
      {
         Transform result = null;
         var transformNodeValue = ReadAttribute(node, Transform);

         if (!string.IsNullOrEmpty(transformNodeValue))
         {
            // "rotate(45 12 12)" splits into ["rotate", "45 12 12", ""]. The type is matched
            // case-insensitively against TransformType, and the values become [45, 12, 12]. Only
            // the first transform in a list is kept, and an unrecognised name gives null.
            var blocks = transformNodeValue.Split(new[] { '(', ')' });

            if (blocks.Length >= 2)
            {
               var transformType = blocks[0];
               var data = blocks[1];
               TransformType type;

               if (Enum.TryParse(transformType, true, out type))
               {
                  result = new Transform { Type = type };
                  result.Values.AddRange(ReadDoubles(data));
               }
            }
         }

         return result;
      }

      private string ReadForegroundColor(XmlNode node)
      {
         var color = ReadAttribute(node, ForegroundColor);

         // An inline fill attribute wins. Only when it is absent or empty is the node's class rule
         // consulted.
         if (string.IsNullOrEmpty(color))
         {
            color = ResolveAttributeFromClass(node, ForegroundColor);
         }

         return ValidateColor(color);
      }

      private string ReadStrokeColor(XmlNode node)
      {
         var color = ReadAttribute(node, StrokeColor);

         if (string.IsNullOrEmpty(color))
         {
            color = ResolveAttributeFromClass(node, StrokeColor);
         }

         return ValidateColor(color);
      }

      private string ReadDisplayAttribute(XmlNode node)
      {
         var displayAttributeValue = ReadAttribute(node, DisplayAttribute);

         if (string.IsNullOrEmpty(displayAttributeValue))
         {
            displayAttributeValue = ResolveAttributeFromClass(node, DisplayAttribute);
         }

         return displayAttributeValue;
      }

      /// <summary>
      /// The whole class attribute is used as one key, so class="a b" looks up "a b" and finds
      /// nothing. Returns null when there is no class, no rule or no such property.
      /// </summary>
      private string ResolveAttributeFromClass(XmlNode node, string attributeKey)
      {
         var nodeClass = ReadAttribute(node, Class);
         SvgStyle style;
         if (string.IsNullOrEmpty(nodeClass) || !_styles.TryGetValue(nodeClass, out style) || !style.Data.ContainsKey(attributeKey))
         {
            return null;
         }

         return style.Data[attributeKey];
      }

      /// <summary>
      /// An empty string becomes null, and "none" in any case becomes "Transparent". Short hex
      /// expands by doubling each digit, so "#f0a" becomes "#ff00aa". All other values, such as
      /// "red" or "#FF0000", pass through unchanged.
      /// </summary>
      private string ValidateColor(string color)
      {
         if (color == string.Empty)
         {
            color = null;
         }

         if (color?.ToLower(CultureInfo.CurrentCulture) == NoneValue)
         {
            color = "Transparent";
         }

         if (color != null && color[0] == '#' && color.Length == 4)
         {
            // #RGB -> #RRGGBB
            color = $"#{color[1]}{color[1]}{color[2]}{color[2]}{color[3]}{color[3]}";
         }

         return color;
      }

      private List<double> ReadDoubles(string values)
      {
         // Spaces, commas, tabs and newlines all separate numbers, and empty pieces are dropped,
         // so "1, 2" gives [1, 2].
         return values.Split(new[] { ' ', ',', '\t', '\n' })
                      .Where(s => !string.IsNullOrEmpty(s))
                      .Select(ParseDouble)
                      .ToList();
      }

      private double ParseDouble(string s)
      {
         // Accepts only an optional sign, digits and a decimal point, so "-2.5" gives -2.5 and an
         // empty string gives 0. Other forms throw FormatException.
         return string.IsNullOrEmpty(s) ? 0 : double.Parse(s, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
      }

      /// <summary>
      /// Returns an empty string rather than null, which is why callers test with IsNullOrEmpty.
      /// </summary>
      private string ReadAttribute(XmlNode node, string attributeName)
      {
         if (node.Attributes != null)
         {
            var attribute = node.Attributes[attributeName];
            if (attribute != null)
            {
               return attribute.Value;
            }
         }

         return string.Empty;
      }

      private bool SkipNode(XmlNode node)
      {
         return IsMaskElement(node) || HasMaskAttribute(node) || HasDisplayNone(node);
      }

      private bool IsMaskElement(XmlNode node)
      {
         return node.Name == Mask;
      }

      private bool HasMaskAttribute(XmlNode node)
      {
         return node.Attributes != null && node.Attributes[Mask] != null;
      }

      private bool HasDisplayNone(XmlNode node)
      {
         var displayAttributeValue = ReadDisplayAttribute(node);

         return NoneValue.Equals(displayAttributeValue, StringComparison.OrdinalIgnoreCase);
      }
      #endregion Private Methods
   }
}
