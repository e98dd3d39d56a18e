using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Ixdalin.Utilities
{
    public static class CsvFile
    {
        /// <summary>
        /// Delegate which is used to verify data of each parsed line
        /// </summary>
        /// <param name="cells">The data which has been parsed for the current line.</param>
        /// <param name="filename">The file that the data has been read from.</param>
        /// <param name="lineNumber">The line in the file.</param>
        /// <returns>Return true, if the data is okay, or false otherwise</returns>
        public delegate bool VerifyLineDelegate(string[] cells, string filename, int lineNumber);

        /// <summary>
        /// Reads a csv file into a string array. It is assumed that the first
        /// line is the header.
        /// Data is read with the local codepage.
        /// </summary>
        /// <param name="stream">stream</param>
        /// <param name="filename">The file name. Can be null.</param>
        /// <param name="separator">The separator character.</param>
        /// <param name="header">The header of the csv file.</param>
        /// <param name="datalist">A list of the data package of the csv file and their corresponding line number.</param>
        /// <returns>true, if the file could be read and the data is okay.</returns>
        public static bool Read(Stream stream, string filename, char separator, out string[] header, out Dictionary<int, string[]> datalist)
        {
            return Read(stream, filename, separator, 0, out header, out datalist, null, false);
        }

        /// <summary>
        /// Reads a csv file into a string array. It is assumed that the first
        /// X lines have to be skipped and the first line of the rest is the header.
        /// Data is read with the local codepage.
        /// </summary>
        /// <param name="stream">stream</param>
        /// <param name="filename">The file name. Can be null.</param>
        /// <param name="separator">The separator character.</param>
        /// <param name="linesToSkip">Amount of the lines to be skipped (is needed. if there is no header)</param>
        /// <param name="header">The header of the csv file.</param>
        /// <param name="datalist">A list of the data package of the csv file and their corresponding line number.</param>
        /// <param name="verifyLine">Delegate which is called for each parsed line</param>
        /// <returns>true, if the file could be read and the data is okay.</returns>
        public static bool Read(Stream stream, string filename, char separator, int linesToSkip, out string[] header, out Dictionary<int, string[]> datalist, VerifyLineDelegate verifyLine)
        {
            return Read(stream, filename, separator, linesToSkip, out header, out datalist, verifyLine, false);
        }

        /// <summary>
        /// Reads a csv file into a string array. It is assumed that the first
        /// X lines have to be skipped and the first line of the rest is the header.
        /// </summary>
        /// <param name="stream">stream</param>
        /// <param name="filename">The file name. Can be null</param>
        /// <param name="separator">The separator character.</param>
        /// <param name="linesToSkip">Amount of the lines to be skipped (is needed. if there is no header)</param>
        /// <param name="header">The header of the csv file.</param>
        /// <param name="datalist">A list of the data package of the csv file and their corresponding line number.</param>
        /// <param name="verifyLine">Delegate which is called for each parsed line</param>
        /// <param name="useUtf8">True, to use utf-8 encoding, otherwise it will use the local codepage.</param>
        /// <returns>true, if the file could be read and the data is okay.</returns>
        public static bool Read(Stream stream, string filename, char separator, int linesToSkip, out string[] header, out Dictionary<int, string[]> datalist, VerifyLineDelegate verifyLine, bool useUtf8)
        {
            // Encoding.Default is the system ANSI code page. Disposing the reader also closes the
            // caller's stream.
            using (var reader = new StreamReader(stream, useUtf8 ? Encoding.UTF8 : Encoding.Default))
            {
                string line;
                int lineNumber = 0;

                header = new string[0];
                datalist = new Dictionary<int, string[]>();

                // Skipped lines still count, so reported line numbers match physical file lines.
                for (int i = 1; i <= linesToSkip; i++)
                {
                    reader.ReadLine();
                    lineNumber++;
                }

                while (null != (line = reader.ReadLine()))
                {
                    lineNumber++;

                    // comments are skipped
                    if (line.StartsWith("#", System.StringComparison.Ordinal))
                    {
                        continue;
                    }

                    // empty lines are skipped
                    if (string.IsNullOrEmpty(line.Trim()))
                    {
                        continue;
                    }

                    // Lines are split one at a time, so a quoted cell cannot span lines.
                    string[] cells = SplitLine(line, separator).Select(a => a.Trim(new[] { ' ', '\t', '\r', '\n' })).ToArray();
                    // A line made only of separators, e.g. ";;;", gives all-empty cells and is
                    // skipped like a blank line.
                    if (cells.All(string.IsNullOrEmpty))
                    {
                        continue;
                    }

                    // The header line is verified too. On false, reading stops and the out values
                    // keep whatever was parsed so far.
                    if (verifyLine != null && !verifyLine(cells, filename, lineNumber))
                    {
                        return false;
                    }

                    // The first non-empty, non-comment line becomes the header. Later rows are
                    // keyed by line number, so keys can have gaps.
                    if (header.Length == 0)
                    {
                        header = cells;
                    }
                    else
                    {
                        datalist.Add(lineNumber, cells);
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Splits a line on the separator. A quote opens quoting only at the start of a cell, and
        /// doubled quotes inside are unescaped. For example, a,"b;""c",d with ';' gives a / b;"c /
        /// d when the separator is ','.
        /// </summary>
        internal static string[] SplitLine(string line, char separator)
        {
            var cells = new List<string>();
            bool quotation = false;
            bool dataCached = false;
            int unparsedStart = 0;
            string unparsedData = string.Empty;

            for (int charIndex = 0; charIndex < line.Length; charIndex++)
            {
                // A quote in the middle of a cell is kept literally and does not start quoting.
                if (quotation == false && (charIndex == unparsedStart) && line[charIndex] == '\"')
                {
                    quotation = true;
                    dataCached = true;
                    continue;
                }

                if (quotation)
                {
                    if (line[charIndex] != '\"')
                    {
                        continue;
                    }

                    // A doubled quote is skipped as a pair, so it does not close the quotation.
                    if (line.Length > charIndex + 1 && line[charIndex + 1] == '\"')
                    {
                        charIndex++;
                        continue;
                    }

                    quotation = false;
                    // Text after the closing quote and before the next separator is appended to
                    // the unquoted content.
                    unparsedData = line.Substring(unparsedStart + 1, charIndex - unparsedStart - 1); // remove double quotation signs
                    unparsedData = SubstituteDoubleQuotation(unparsedData);
                    unparsedStart = charIndex + 1;
                    continue;
                }

                if (line[charIndex] != separator)
                {
                    dataCached = true;
                    continue;
                }

                // The cached quoted content goes first, then any raw text left before the
                // separator.
                cells.Add(unparsedData + line.Substring(unparsedStart, charIndex - unparsedStart));
                unparsedStart = charIndex + 1;
                unparsedData = string.Empty;
                dataCached = false;
            }

            // A trailing separator adds no empty last cell, e.g. "a,b," gives two cells.
            if (dataCached)
            {
                cells.Add(unparsedData + line.Substring(unparsedStart, line.Length - unparsedStart));
            }

            return cells.ToArray();
        }

        private static string SubstituteDoubleQuotation(string input)
        {
            var sb = new StringBuilder(input);
            sb.Replace("\"\"", "\"");
            return sb.ToString();
        }

        /// <summary>
        /// Write a 2-dimensional array into a csv file in UTF-8 encoding.
        /// </summary>
        /// <param name="stream">The where the data should go to</param>
        /// <param name="data">Data to write into file.</param>
        public static void Write(Stream stream, IEnumerable<string[]> data)
        {
            // StreamWriter with Encoding.UTF8 writes a BOM, and disposing the writer closes the
            // stream.
            using (var writer = new StreamWriter(stream, Encoding.UTF8))
            {
                Write(writer, data);
            }
        }

        /// <summary>
        /// Write csv data into the given stream
        /// </summary>
        /// <param name="writer">The stream.</param>
        /// <param name="data">The data. List of rows, each row is a list of cell values.</param>
        public static void Write(StreamWriter writer, IEnumerable<IEnumerable<string>> data)
        {
            foreach (var row in data)
            {
                Write(writer, row);
            }
        }

        /// <summary>
        /// Write csv data row into the given stream
        /// </summary>
        /// <param name="writer">The stream.</param>
        /// <param name="row">The cell values.</param>
        public static void Write(StreamWriter writer, IEnumerable<string> row)
        {
            // Use culture specific list separator, otherwise Excel will not use its 
            // own CSV parser, but it will import the whole line as one cell 
            var separator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            Write(writer, row, separator);
        }

        public static void Write(StreamWriter writer, IEnumerable<string> row, string valueSeparator)
        {
            writer.WriteLine(string.Join(valueSeparator, CsvEncode(row, valueSeparator)));
        }

        private static IEnumerable<string> CsvEncode(IEnumerable<string> row, string valueSeparator)
        {
            var result = new List<string>();
            foreach (var cell in row)
            {
                if (string.IsNullOrEmpty(cell))
                {
                    result.Add(string.Empty);
                }
                else if (cell.Contains(valueSeparator) || HasControlChar(cell) || cell.Length > 0 && cell[0] == '\"')
                {
                    result.Add($"\"{cell.Replace("\"", "\"\"")}\"");
                }
                else
                {
                    result.Add(cell);
                }
            }

            return result;
        }

        private static bool HasControlChar(IEnumerable<char> str)
        {
            // The lower bound is always true for char, so this matches every character below a
            // space.
            return str.Any(c => c < ' ' && c >= '\0');
        }
    }
}
