// Stand-in for the Xbim IFC STEP reader/writer (not served by any registry): writes the entities
// of a store as an ISO 10303-21 text file and reads such a file back into a store.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Xbim.Common;
using Xbim.Ifc;
using Xbim.Ifc4.Kernel;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.ProductExtension;
using Xbim.Ifc4.PropertyResource;
using Xbim.Ifc4.QuantityResource;
using Xbim.Ifc4.SharedBldgServiceElements;

namespace Xbim.IO
{
    internal static class StepFile
    {
        private sealed class Reference
        {
            public int Label;
        }

        private sealed class TypedValue
        {
            public string Type;
            public object Value;
        }

        private static readonly Dictionary<string, Func<PersistEntity>> EntityFactory = new Dictionary<string, Func<PersistEntity>>
        {
            { "IFCPROJECT", () => new IfcProject() },
            { "IFCDISTRIBUTIONSYSTEM", () => new IfcDistributionSystem() },
            { "IFCDISTRIBUTIONELEMENT", () => new IfcDistributionElement() },
            { "IFCDISTRIBUTIONCONTROLELEMENT", () => new IfcDistributionControlElement() },
            { "IFCRELAGGREGATES", () => new IfcRelAggregates() },
            { "IFCRELDEFINESBYPROPERTIES", () => new IfcRelDefinesByProperties() },
            { "IFCPROPERTYSET", () => new IfcPropertySet() },
            { "IFCELEMENTQUANTITY", () => new IfcElementQuantity() },
            { "IFCPROPERTYSINGLEVALUE", () => new IfcPropertySingleValue() },
            { "IFCQUANTITYCOUNT", () => new IfcQuantityCount() },
        };

        public static void Write(string path, IfcStore store)
        {
            var text = new StringBuilder();
            text.Append("ISO-10303-21;\nHEADER;\nFILE_DESCRIPTION(('ViewDefinition [CoordinationView]'),'2;1');\n");
            text.AppendFormat(
                "FILE_NAME({0},{1},(''),(''),{2},{3},'');\n",
                Quote(Path.GetFileName(path)),
                Quote(DateTime.Now.ToString("s", CultureInfo.InvariantCulture)),
                Quote(store.Credentials.ApplicationFullName ?? string.Empty),
                Quote(store.Credentials.ApplicationVersion ?? string.Empty));
            text.Append("FILE_SCHEMA(('IFC4'));\nENDSEC;\nDATA;\n");
            foreach (var entity in store.Instances.All)
            {
                text.AppendFormat(
                    "#{0}={1}({2});\n",
                    entity.EntityLabel,
                    entity.GetType().Name.ToUpperInvariant(),
                    string.Join(",", entity.GetAttributes().Select(FormatValue)));
            }

            text.Append("ENDSEC;\nEND-ISO-10303-21;\n");
            File.WriteAllText(path, text.ToString(), new UTF8Encoding(false));
        }

        public static void Read(string path, IfcStore store)
        {
            var text = File.ReadAllText(path);
            if (!text.TrimStart().StartsWith("ISO-10303-21;", StringComparison.Ordinal))
            {
                throw new InvalidDataException("The file is not an IFC STEP file.");
            }

            int dataStart = text.IndexOf("\nDATA;", StringComparison.Ordinal);
            if (dataStart < 0)
            {
                throw new InvalidDataException("The file has no DATA section.");
            }

            var entities = new Dictionary<int, PersistEntity>();
            var attributes = new List<KeyValuePair<PersistEntity, List<object>>>();
            int position = dataStart + 6;
            while (true)
            {
                SkipWhiteSpace(text, ref position);
                if (At(text, position, "ENDSEC;"))
                {
                    break;
                }

                Expect(text, ref position, '#');
                int label = (int)ReadNumber(text, ref position);
                SkipWhiteSpace(text, ref position);
                Expect(text, ref position, '=');
                SkipWhiteSpace(text, ref position);
                string type = ReadKeyword(text, ref position);
                var values = (List<object>)ReadList(text, ref position);
                SkipWhiteSpace(text, ref position);
                Expect(text, ref position, ';');

                // Entities of types that this model does not use are skipped.
                if (EntityFactory.TryGetValue(type, out var create))
                {
                    var entity = create();
                    entities[label] = entity;
                    attributes.Add(new KeyValuePair<PersistEntity, List<object>>(entity, values));
                }
            }

            foreach (var entry in attributes)
            {
                store.Instances.Add(entry.Key);
            }

            foreach (var entry in attributes)
            {
                entry.Key.SetAttributes((IList<object>)Resolve(entry.Value, entities));
            }
        }

        private static object Resolve(object value, Dictionary<int, PersistEntity> entities)
        {
            switch (value)
            {
                case Reference reference:
                    return entities.TryGetValue(reference.Label, out var entity) ? entity : null;
                case List<object> list:
                    return list.Select(v => Resolve(v, entities)).ToList();
                case TypedValue typed:
                    return typed.Type == "IFCTEXT" ? new IfcText(typed.Value as string) : null;
                default:
                    return value;
            }
        }

        private static string FormatValue(object value)
        {
            switch (value)
            {
                case null:
                    return "$";
                case string text:
                    return Quote(text);
                case double number:
                    var formatted = number.ToString("R", CultureInfo.InvariantCulture);
                    return formatted.Contains(".") || formatted.Contains("E") ? formatted : formatted + ".";
                case PersistEntity entity:
                    return "#" + entity.EntityLabel;
                case IfcText ifcText:
                    return "IFCTEXT(" + Quote(ifcText.Value as string) + ")";
                case IEnumerable list:
                    return "(" + string.Join(",", list.Cast<object>().Select(FormatValue)) + ")";
                default:
                    throw new NotSupportedException("Cannot write a value of type " + value.GetType().Name);
            }
        }

        /// <summary>
        /// A STEP string: quotes and backslashes doubled, characters beyond ASCII as \X2\hex\X0\.
        /// </summary>
        private static string Quote(string text)
        {
            var result = new StringBuilder("'");
            foreach (char c in text)
            {
                if (c == '\'')
                {
                    result.Append("''");
                }
                else if (c == '\\')
                {
                    result.Append("\\\\");
                }
                else if (c < 32 || c > 126)
                {
                    result.AppendFormat("\\X2\\{0:X4}\\X0\\", (int)c);
                }
                else
                {
                    result.Append(c);
                }
            }

            return result.Append('\'').ToString();
        }

        private static object ReadValue(string text, ref int position)
        {
            SkipWhiteSpace(text, ref position);
            char c = Peek(text, position);
            if (c == '$' || c == '*')
            {
                position++;
                return null;
            }

            if (c == '\'')
            {
                return ReadString(text, ref position);
            }

            if (c == '#')
            {
                position++;
                return new Reference { Label = (int)ReadNumber(text, ref position) };
            }

            if (c == '(')
            {
                return ReadList(text, ref position);
            }

            if (c == '.')
            {
                // An enumeration value such as .T. is kept as its name.
                int end = text.IndexOf('.', position + 1);
                if (end < 0)
                {
                    throw new InvalidDataException("Unterminated enumeration value.");
                }

                var name = text.Substring(position + 1, end - position - 1);
                position = end + 1;
                return name;
            }

            if (char.IsLetter(c))
            {
                var type = ReadKeyword(text, ref position);
                var inner = ReadList(text, ref position);
                return new TypedValue { Type = type, Value = inner.Count > 0 ? inner[0] : null };
            }

            return ReadNumber(text, ref position);
        }

        private static List<object> ReadList(string text, ref int position)
        {
            SkipWhiteSpace(text, ref position);
            Expect(text, ref position, '(');
            var values = new List<object>();
            SkipWhiteSpace(text, ref position);
            if (Peek(text, position) == ')')
            {
                position++;
                return values;
            }

            while (true)
            {
                values.Add(ReadValue(text, ref position));
                SkipWhiteSpace(text, ref position);
                char c = Peek(text, position++);
                if (c == ')')
                {
                    return values;
                }

                if (c != ',')
                {
                    throw new InvalidDataException("Unexpected character '" + c + "' at " + (position - 1));
                }
            }
        }

        private static string ReadString(string text, ref int position)
        {
            var result = new StringBuilder();
            position++;
            while (true)
            {
                char c = Peek(text, position++);
                if (c == '\'')
                {
                    if (position < text.Length && text[position] == '\'')
                    {
                        result.Append('\'');
                        position++;
                        continue;
                    }

                    return result.ToString();
                }

                if (c == '\\' && At(text, position - 1, "\\\\"))
                {
                    result.Append('\\');
                    position++;
                }
                else if (c == '\\' && At(text, position - 1, "\\X2\\"))
                {
                    position += 3;
                    int end = text.IndexOf("\\X0\\", position, StringComparison.Ordinal);
                    if (end < 0)
                    {
                        throw new InvalidDataException("Unterminated \\X2\\ string part.");
                    }

                    for (int i = position; i + 4 <= end; i += 4)
                    {
                        result.Append((char)int.Parse(text.Substring(i, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                    }

                    position = end + 4;
                }
                else
                {
                    result.Append(c);
                }
            }
        }

        private static double ReadNumber(string text, ref int position)
        {
            int start = position;
            while (position < text.Length && "+-.0123456789Ee".IndexOf(text[position]) >= 0)
            {
                position++;
            }

            if (!double.TryParse(text.Substring(start, position - start), NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
            {
                throw new InvalidDataException("Invalid number at " + start);
            }

            return number;
        }

        private static string ReadKeyword(string text, ref int position)
        {
            int start = position;
            while (position < text.Length && (char.IsLetterOrDigit(text[position]) || text[position] == '_'))
            {
                position++;
            }

            if (position == start)
            {
                throw new InvalidDataException("Entity type expected at " + start);
            }

            return text.Substring(start, position - start).ToUpperInvariant();
        }

        private static bool At(string text, int position, string token)
        {
            return string.CompareOrdinal(text, position, token, 0, token.Length) == 0;
        }

        private static void SkipWhiteSpace(string text, ref int position)
        {
            while (position < text.Length && char.IsWhiteSpace(text[position]))
            {
                position++;
            }
        }

        private static char Peek(string text, int position)
        {
            if (position >= text.Length)
            {
                throw new InvalidDataException("Unexpected end of file.");
            }

            return text[position];
        }

        private static void Expect(string text, ref int position, char expected)
        {
            if (Peek(text, position) != expected)
            {
                throw new InvalidDataException("'" + expected + "' expected at " + position);
            }

            position++;
        }
    }
}
