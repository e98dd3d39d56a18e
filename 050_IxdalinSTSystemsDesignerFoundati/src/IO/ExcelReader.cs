using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using ExcelDataReader;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp.IO
{
    /// <summary>
    /// Reads the rows of one spreadsheet of an Excel file (xlsx or xls) into objects. Each property
    /// marked with ExcelInputFieldAttribute takes the cell of the column whose header is the
    /// attribute's field name; rows without any value are skipped.
    /// </summary>
    internal class ExcelReader : IExcelReader
    {
        public IEnumerable<T> Read<T>(string filePath, ExcelReaderOptions options) where T : class, new()
        {
            ArgumentChecker.ThrowIfNull(() => filePath);
            options = options ?? new ExcelReaderOptions();

            var fields = typeof(T).GetProperties()
                .Select(p => new { Property = p, Attribute = p.GetCustomAttribute<ExcelInputFieldAttribute>() })
                .Where(f => f.Attribute != null && f.Property.CanWrite)
                .ToList();

            using (var stream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = ExcelReaderFactory.CreateReader(stream))
            {
                MoveToSpreadSheet(reader, options.SpreadSheetName);

                // HeaderRow counts from 1; rows above it are skipped.
                int headerRow = Math.Max(1, options.HeaderRow);
                for (int row = 1; row < headerRow; row++)
                {
                    reader.Read();
                }

                var columns = new Dictionary<PropertyInfo, int>();
                if (options.IgnoreHeader)
                {
                    // Without a header, the marked properties take the columns in their order.
                    for (int i = 0; i < fields.Count; i++)
                    {
                        columns[fields[i].Property] = i;
                    }
                }
                else if (reader.Read())
                {
                    var headers = Enumerable.Range(0, reader.FieldCount)
                        .Select(i => Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture)?.Trim())
                        .ToList();
                    foreach (var field in fields)
                    {
                        int index = headers.IndexOf(field.Attribute.Field);
                        if (index >= 0)
                        {
                            columns[field.Property] = index;
                        }
                    }
                }

                var result = new List<T>();
                int rowNumber = options.IgnoreHeader ? headerRow - 1 : headerRow;
                while (reader.Read())
                {
                    rowNumber++;
                    var values = Enumerable.Range(0, reader.FieldCount).Select(reader.GetValue).ToList();
                    if (values.All(v => v == null || string.IsNullOrWhiteSpace(Convert.ToString(v, CultureInfo.InvariantCulture))))
                    {
                        continue;
                    }

                    var item = new T();
                    foreach (var column in columns)
                    {
                        var value = column.Value < values.Count ? values[column.Value] : null;
                        column.Key.SetValue(item, ConvertCell(value, column.Key.PropertyType, reader.Name, rowNumber, column.Key.Name));
                    }

                    result.Add(item);
                }

                return result;
            }
        }

        private static void MoveToSpreadSheet(IExcelDataReader reader, string spreadSheetName)
        {
            if (string.IsNullOrEmpty(spreadSheetName))
            {
                return;
            }

            do
            {
                if (string.Equals(reader.Name, spreadSheetName, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
            }
            while (reader.NextResult());

            throw new SpreadSheetNotFoundException($"The spreadsheet '{spreadSheetName}' was not found.");
        }

        private static object ConvertCell(object value, Type targetType, string sheet, int row, string field)
        {
            var type = Nullable.GetUnderlyingType(targetType) ?? targetType;
            if (value == null || (value is string text && string.IsNullOrWhiteSpace(text)))
            {
                return targetType.IsValueType && Nullable.GetUnderlyingType(targetType) == null ? Activator.CreateInstance(targetType) : null;
            }

            try
            {
                if (type == typeof(string))
                {
                    return Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
                }

                if (type.IsEnum)
                {
                    return Enum.Parse(type, Convert.ToString(value, CultureInfo.InvariantCulture).Trim(), true);
                }

                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException)
            {
                throw new InvalidDataException($"Invalid value '{value}' for {field} in spreadsheet '{sheet}', row {row}.", e);
            }
        }
    }
}
