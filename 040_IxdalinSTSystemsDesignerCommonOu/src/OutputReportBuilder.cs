/*
 * Fills one named sheet of an Excel workbook, built from a template file with the Open XML SDK,
 * with report data, using cells whose shared-string text is a placeholder as layout templates.
 * ReplacePlaceHolders swaps whole shared strings and substrings of headers and footers for given
 * values. WriteOutputData first reads each placeholder cell's position, style, merge range and
 * styled neighbours into OutputTemplateNode objects, then deletes the template rows and writes
 * groups and items downward row by row as shared strings. Every cell write goes through
 * DrawCellUsingTemplate, InsertCell and AddStringToStringTable, which share the open document and
 * a cache of rows created here. SaveTo writes a copy of the current state, and Dispose closes the
 * document.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Ixdalin.ST.SystemsDesigner.Foundation;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Column = DocumentFormat.OpenXml.Spreadsheet.Column;

namespace Ixdalin.ST.SystemsDesigner.Common.Output.Imp
{
    internal class OutputReportBuilder : IOutputReportBuilder
    {
        /// <summary>
        /// Never cleared, so a row created by one WriteOutputData call is found again by later
        /// calls on the same builder.
        /// </summary>
        private readonly Dictionary<uint, Row> _cache = new Dictionary<uint, Row>();
        /// <summary>
        /// A group whose name prints as this exact text is written with _restGroupingName instead.
        /// </summary>
        private const string TempPatternForReplacingGroup = "{DependencyProperty.UnsetValue}";
        /// <summary>
        /// Together with LettersCount, drives the base-26 conversion between column letters and
        /// 1-based column numbers.
        /// </summary>
        private const char FirstLetter = 'A';
        private const int LettersCount = 26;

        private readonly SpreadsheetDocument _spreadSheet;
        private readonly string _restGroupingName;
        private readonly string _sheetName;
        private readonly string _language;

        /// <summary>
        /// The workbook is built in memory from the template file; nothing is written to disk until
        /// SaveTo is called.
        /// </summary>
        internal OutputReportBuilder(string language, string templatePath, string restGroupingName, string sheetName)
        {
            _restGroupingName = restGroupingName;
            _sheetName = sheetName;
            _spreadSheet = SpreadsheetDocument.CreateFromTemplate(templatePath);
            _language = language;
        }

        public void Dispose()
        {
            _spreadSheet.Dispose();
        }

        /// <summary>
        /// Clone writes a copy of the current in-memory package to the path, and disposing the
        /// clone finishes that file while this builder's document stays open for more edits.
        /// </summary>
        public void SaveTo(string path)
        {
            _spreadSheet.Clone(path).Dispose();
        }

        /// <summary>
        /// A dictionary key matches a shared string only when it equals the string's whole text,
        /// whereas headers and footers are matched on substrings.
        /// </summary>
        public void ReplacePlaceHolders(Dictionary<string, string> placeHolderValues)
        {
            ArgumentChecker.ThrowIfNull(() => placeHolderValues);

            var sharedStringTablePart = GetSharedStringTable();

            foreach (var value in placeHolderValues.Keys)
            {
                foreach (var ssi in sharedStringTablePart.SharedStringTable.Elements<SharedStringItem>())
                {
                    if (ssi.InnerText == value)
                    {
                        var text = new Text { Text = placeHolderValues[value] };
                        // Changing the shared item changes every cell that points to it, so one
                        // replacement covers all cells showing that placeholder.
                        ssi.Text = text;
                    }
                }
            }

            ReplaceHeaderFooterPlaceholders(placeHolderValues);
        }

        /// <summary>
        /// Placeholder cells are looked up before their rows are deleted; after this call those
        /// template cells no longer exist in the sheet, so the same placeholders cannot be laid out
        /// again.
        /// </summary>
        public void WriteOutputData<T>(OutputData<T> outputData, int groupsNestingLevel, string groupValuePlaceholder, string groupIndexPlaceholder,
            string itemIndexPlaceholder, string[] valuesPlaceHolders, IColumnProvider columnProvider = null)
        {
            ArgumentChecker.ThrowIfNull(() => outputData);
            var itemPropertyHandler = outputData.ItemPropertiesHandler;

            var worksheetPart = GetWorksheetPart();
            var sheetData = worksheetPart.Worksheet.GetFirstChild<SheetData>();

            var currentRowNumber = 0;

            if (outputData.Groups != null)
            {
                // The template tree has to be built while the template cells still exist, because
                // it reads their positions, styles and neighbouring cells from the sheet.
                var rootBomNode = BuildRootTemplateNode(groupsNestingLevel, groupValuePlaceholder, valuesPlaceHolders);

                var rowsToDelete = new List<int>();
                GetRowsToDelete(rootBomNode, rowsToDelete);

                // Every row holding a template cell is removed, including any other cells on that
                // row.
                var rows = sheetData.Elements<Row>().Where(r => rowsToDelete.Contains((int)r.RowIndex.Value)).ToList();
                foreach (var row in rows)
                {
                    row.Parent.RemoveChild(row);
                }

                // Output begins on the row of the level-1 group placeholder; for example, with
                // that placeholder at B5, the first group name is written to row 5.
                currentRowNumber = GetRowNumberOfCell(rootBomNode.CellPosition);
                foreach (var group in outputData.Groups)
                {
                    DrawOutputData(group, 1, valuesPlaceHolders, rootBomNode, ref currentRowNumber);
                    // Each top-level group starts one row below the last row its predecessor
                    // wrote, plus the level-1 offset.
                    currentRowNumber++;
                }
            }
            else
            {
                // Item templates built without a group have a vertical offset of zero.
                var itemsTemplates = GetItemsTemplates(valuesPlaceHolders);

                var rowsToDelete = new List<int>();
                GetRowsToDelete(itemsTemplates, rowsToDelete);

                var rows = sheetData.Elements<Row>().Where(r => rowsToDelete.Contains((int)r.RowIndex.Value)).ToList();
                foreach (var row in rows)
                {
                    row.Parent.RemoveChild(row);
                }

                // Picks the smallest row among the item templates; templateIsFirst only makes the
                // first template set the starting value.
                var startingRowNumber = 0;
                var templateIsFirst = 0;
                foreach (var itemTemplate in itemsTemplates)
                {
                    var rowNumberOfcurrentTemplate = GetRowNumberOfCell(itemTemplate.CellPosition);

                    if (startingRowNumber > rowNumberOfcurrentTemplate || templateIsFirst == 0)
                    {
                        startingRowNumber = rowNumberOfcurrentTemplate;
                    }
                    templateIsFirst++;
                }

                // Without a column provider, every item writes one cell per value placeholder;
                // with one, the provider's columns decide how many cells are written and which
                // template each uses.
                if (columnProvider == null)
                {
                    DrawItems(outputData.Items, itemPropertyHandler, valuesPlaceHolders, startingRowNumber, itemsTemplates);
                }
                else
                {
                    DrawColumnsAndItems(outputData.Items, itemPropertyHandler, valuesPlaceHolders, startingRowNumber, itemsTemplates, columnProvider);
                }
            }

            // Writes the modified worksheet DOM back into its part so that SaveTo copies it.
            worksheetPart.Worksheet.Save();
        }

        private void ReplaceHeaderFooterPlaceholders(Dictionary<string, string> placeholderValues)
        {
            var headerFooter = GetWorksheetPart().Worksheet.Descendants<HeaderFooter>().FirstOrDefault();
            if (headerFooter != null)
            {
                ReplaceXstringPlaceholders(headerFooter.EvenFooter, placeholderValues);
                ReplaceXstringPlaceholders(headerFooter.OddFooter, placeholderValues);
                ReplaceXstringPlaceholders(headerFooter.EvenHeader, placeholderValues);
                ReplaceXstringPlaceholders(headerFooter.OddHeader, placeholderValues);
            }
        }

        /// <summary>
        /// Replacements run in dictionary order on the text as it stands, so a value that contains
        /// a later key is replaced again.
        /// </summary>
        private void ReplaceXstringPlaceholders(XstringType xstring, Dictionary<string, string> placeholderValues)
        {
            if (xstring != null)
            {
                var text = xstring.Text;
                foreach (var placeholderValue in placeholderValues)
                {
                    text = text.Replace(placeholderValue.Key, placeholderValue.Value);
                }

                xstring.Text = text;
            }
        }

        /// <summary>
        /// Writes one group name, then either its subgroups recursively or its items, and leaves
        /// currentRowNumber on the last row written so the caller continues below it.
        /// </summary>
        private void DrawOutputData<T>(GroupedOutputData<T> groupedData, int groupLevel, string[] valuesPlaceHolders, OutputTemplateNode parentTemplateNode,
            ref int currentRowNumber)
        {
            // The lookup always starts from the root node passed down, walking ChildGroup links
            // until the node's Level equals groupLevel.
            var bomGroupTemplateNode = GetTemplateNodeAtLevel(groupLevel, parentTemplateNode);
            var groupNameValue = groupedData.Name.ToString() == TempPatternForReplacingGroup ? _restGroupingName : groupedData.Name.ToString();

            // An empty group name writes nothing and consumes no row, so its subgroups or items
            // are placed relative to the current row.
            currentRowNumber = groupNameValue != string.Empty ?
                                   DrawCellUsingTemplate(groupNameValue, bomGroupTemplateNode, currentRowNumber + bomGroupTemplateNode.VerticalOffsetToParentGroup) :
                                   currentRowNumber;

            var itemPropertyHandler = groupedData.ItemPropertiesHandler;
            if (!groupedData.IsBottomLevel)
            {
                foreach (var group in groupedData.Groups)
                {
                    // The root node is passed again rather than the child, since
                    // GetTemplateNodeAtLevel walks down from the root each time.
                    DrawOutputData(group, groupLevel + 1, valuesPlaceHolders, parentTemplateNode, ref currentRowNumber);
                }
            }
            else
            {
                // Item templates are attached only to the node at the configured nesting level, so
                // bottom-level groups are expected at that depth.
                currentRowNumber = DrawItems(groupedData.Items, itemPropertyHandler, valuesPlaceHolders,
                                             currentRowNumber, bomGroupTemplateNode.Items);
            }
        }

        /// <summary>
        /// Each item fills one row, and each column from the provider goes one column further right
        /// of its template cell; vertical template offsets are not used here.
        /// </summary>
        private void DrawColumnsAndItems<T>(IEnumerable<T> items, ItemPropertiesHandler<T> itemPropertyHandler, string[] valuesPlaceHolders,
            int startingRowNumber, IEnumerable<OutputTemplateNode> templates, IColumnProvider columnProvider)
        {
            var currentRow = startingRowNumber;
            var columns = columnProvider.GetColumns();

            foreach (var item in items)
            {
                var columnOffset = 0;
                foreach (var column in columns)
                {
                    // The property handler is asked for the column id with no language, and its
                    // result must be a CellInfo carrying both the value and the name of the
                    // template to draw with.
                    var cellInfo = (CellInfo)itemPropertyHandler.GetPropertyValue(column.Id, item, null);
                    var templateOfItem = GetTemplateByName(cellInfo.Template, templates);

                    DrawCellUsingTemplate(cellInfo.Value, templateOfItem, currentRow, columnOffset);

                    // Widths are set only while the first item's row is written, since the
                    // remaining items use the same columns.
                    if (currentRow == startingRowNumber)
                    {
                        var columnName = GetColumnNameFromCellPostition(templateOfItem.CellPosition);
                        // For example, a template in column C with columnOffset 2 gives column
                        // number 3 + 2 = 5.
                        var columnNumber = ConvertColumnNameToIndex(columnName) + columnOffset;
                        SetColumnWidth(column, (uint)columnNumber);
                    }

                    columnOffset++;
                }

                currentRow++;
            }
        }

        /// <summary>
        /// Does nothing when the width is not positive or when the sheet has no Columns element.
        /// </summary>
        private void SetColumnWidth(ColumnInfo column, uint columnIndex)
        {
            if (column.Width <= 0)
            {
                return;
            }

            var columns = GetWorksheetPart().Worksheet.GetFirstChild<Columns>();
            if (columns == null)
            {
                return;
            }

            // Only a Column entry that covers exactly this one column is reused; otherwise a new
            // single-column entry is appended.
            var col = columns.Elements<Column>().FirstOrDefault(r => r.Min == columnIndex && r.Max == columnIndex);
            if (col == null)
            {
                col = new Column
                {
                    Min = columnIndex,
                    Max = columnIndex,
                    BestFit = true
                };
                columns.Append(col);
            }

            col.Width = column.Width;
            col.CustomWidth = true;
        }

        /// <summary>
        /// Returns the last row it wrote to, or the incoming row when there are no items.
        /// </summary>
        private int DrawItems<T>(IEnumerable<T> items, ItemPropertiesHandler<T> itemPropertyHandler, string[] valuesPlaceHolders,
                                 int currentRowNumber, IEnumerable<OutputTemplateNode> templates)
        {
            var tempRowNumber = currentRowNumber;
            var isFirstItem = true;
            foreach (var item in items)
            {
                var maxOffset = 0;
                foreach (var valuesPlaceHolder in valuesPlaceHolders)
                {
                    var propertyValue = itemPropertyHandler.GetPropertyValue(valuesPlaceHolder, item, _language);
                    var templateOfItem = GetTemplateByName(valuesPlaceHolder, templates);
                    // Only the first item applies the template's offset from its group; later
                    // items go straight to the row after the previous item. For example, group at
                    // row 5 and item templates one row below it: items land on rows 6, 7, 8.
                    var cellRowOffset = DrawCellUsingTemplate(propertyValue.ToString(), templateOfItem, isFirstItem ? tempRowNumber + templateOfItem.VerticalOffsetToParentGroup : tempRowNumber);
                    // Despite its name, maxOffset holds the highest row number written for this
                    // item, because DrawCellUsingTemplate returns the row it used.
                    if (cellRowOffset > maxOffset)
                    {
                        maxOffset = cellRowOffset;
                    }
                }

                isFirstItem = false;
                currentRowNumber = maxOffset;
                tempRowNumber = currentRowNumber + 1;
            }

            return currentRowNumber;
        }

        /// <summary>
        /// Writes the value as a shared string with the template's style, recreates the template's
        /// merge range on the target row and adds styled blank cells for the template's neighbours;
        /// returns currentRowNumber.
        /// </summary>
        private int DrawCellUsingTemplate(string propertyValue, OutputTemplateNode bomTemplateNode, int currentRowNumber, int columnOffset = 0)
        {
            // An identical text already in the table is reused, so equal values share one entry.
            var stringIndex = AddStringToStringTable(propertyValue);

            var cell = InsertCell(GetColumnName(bomTemplateNode.CellPosition, columnOffset), (uint)currentRowNumber);
            cell.CellValue = new CellValue(stringIndex.ToString(CultureInfo.InvariantCulture));
            cell.StyleIndex = bomTemplateNode.StyleIndex;
            cell.DataType = new EnumValue<CellValues>(CellValues.SharedString);

            // Only the row number is substituted into the merge template; its columns stay those
            // of the template row even when columnOffset is used.
            if (bomTemplateNode.MergedCellsTemplate != null)
            {
                var mergedCells = GetWorksheetPart().Worksheet.Elements<MergeCells>().First();
                var newMergedCell = string.Format(bomTemplateNode.MergedCellsTemplate, currentRowNumber);
                if (mergedCells != null)
                {
                    var needToAddCellMerging = false;
                    foreach (var item in mergedCells)
                    {
                        var mergedCell = (MergeCell)item;
                        // A merge whose reference equals the new one is not added a second time.
                        if (newMergedCell == mergedCell.Reference)
                        {
                            needToAddCellMerging = true;
                            break;
                        }
                    }

                    if (!needToAddCellMerging)
                    {
                        var mergedCell = new MergeCell() { Reference = newMergedCell };
                        mergedCells.Append(mergedCell);
                    }
                }
            }

            // Each recorded neighbour becomes a blank cell carrying the template's style, so the
            // styling around the template cell repeats on every output row.
            foreach (var emptyNodeTemplate in bomTemplateNode.SurroundedCellsTemplates)
            {
                var cellToCopy = InsertCell(emptyNodeTemplate.ColumnName, (uint)currentRowNumber + emptyNodeTemplate.RowOffset);
                cellToCopy.StyleIndex = emptyNodeTemplate.StyleIndex;
            }

            return currentRowNumber;
        }

        /// <summary>
        /// For example, "B7" with offset 2 gives column 2 + 2 = 4, which is "D"; zero or no offset
        /// returns the letters unchanged.
        /// </summary>
        private string GetColumnName(string cellPosition, int? columnOffset)
        {
            var columnName = GetColumnNameFromCellPostition(cellPosition);
            if (!columnOffset.HasValue || columnOffset.Value == 0)
            {
                return columnName;
            }

            var columnNumber = ConvertColumnNameToIndex(columnName);
            return ConvertColumnIndexToName(columnNumber + columnOffset.Value);
        }

        private OutputTemplateNode GetTemplateByName(string name, IEnumerable<OutputTemplateNode> templates)
        {
            foreach (var bomItemsTemplate in templates)
            {
                if (bomItemsTemplate.Name == name)
                {
                    return bomItemsTemplate;
                }
            }

            // Reached when a placeholder or CellInfo.Template names no template in the list.
            throw new ArgumentException("BomTemplate doesn't contain specified node");
        }

        /// <summary>
        /// The level must be reachable along the ChildGroup chain from the given node.
        /// </summary>
        private OutputTemplateNode GetTemplateNodeAtLevel(int level, OutputTemplateNode templateNode)
        {
            if (templateNode.Level == level)
            {
                return templateNode;
            }

            return GetTemplateNodeAtLevel(level, templateNode.ChildGroup);
        }

        /// <summary>
        /// Gathers the row numbers of a group node, its whole ChildGroup chain and its item
        /// templates, each row listed once.
        /// </summary>
        private void GetRowsToDelete(OutputTemplateNode templateNode, List<int> destRows)
        {
            var cellRow = GetRowNumberOfCell(templateNode.CellPosition);
            if (!destRows.Contains(cellRow))
            {
                destRows.Add(cellRow);
            }

            if (templateNode.ChildGroup != null)
            {
                GetRowsToDelete(templateNode.ChildGroup, destRows);
            }

            if (templateNode.Items != null)
            {
                GetRowsToDelete(templateNode.Items, destRows);
            }
        }

        private void GetRowsToDelete(IEnumerable<OutputTemplateNode> templates, List<int> destRows)
        {
            foreach (var template in templates)
            {
                GetRowsToDelete(template, destRows);
            }
        }

        /// <summary>
        /// Returns the cell with this reference, creating the row and cell when missing.
        /// </summary>
        private Cell InsertCell(string columnName, uint rowIndex)
        {
            var sheetData = GetWorksheetPart().Worksheet.GetFirstChild<SheetData>();

            // If the cell you need already exists, return it.
            // If there is not a cell with the specified column name, insert one.  
            var targetCellReference = columnName + rowIndex.ToString();
            // _cache holds only rows this builder created, keyed by row index. An existing sheet
            // row with the same index is reused; new rows are inserted before the first higher
            // row, so SheetData stays ordered by row index.
            var row = _cache.ContainsKey(rowIndex) ? _cache[rowIndex] : sheetData.Elements<Row>().FirstOrDefault(r => r.RowIndex != null && r.RowIndex.Value == rowIndex);
            if (row == null)
            {
                row = new Row { RowIndex = rowIndex };
                _cache.Add(rowIndex, row);
                sheetData.InsertBefore(row, sheetData.Elements<Row>().FirstOrDefault(r => r.RowIndex != null && r.RowIndex.Value > rowIndex));
            }

            var cells = row.Elements<Cell>().ToArray();

            var existingCell = cells.Where(c => c.CellReference.Value == targetCellReference).FirstOrDefault();

            if (existingCell == null)
            {
                Cell cellToInsertAfter = null;

                // Only references of equal length are compared. For example, inserting C5 into a
                // row holding B5 and D5 stops at D5, so the new cell goes before it.
                foreach (var cell in cells)
                {
                    if (targetCellReference.Length == cell.CellReference.Value.Length && String.Compare(cell.CellReference.Value, targetCellReference, StringComparison.OrdinalIgnoreCase) > 0)
                    {
                        cellToInsertAfter = cell;
                        break;
                    }
                }

                existingCell = new Cell() { CellReference = targetCellReference };
                // In the Open XML SDK a null reference node appends at the end, which is what
                // happens when no later cell was found.
                row.InsertBefore(existingCell, cellToInsertAfter);
            }

            return existingCell;
        }

        /// <summary>
        /// Searches the table in order and returns the first index whose text matches; otherwise
        /// appends a new item with spaces preserved and saves. For example, a table of three items
        /// returns 3 for a new text.
        /// </summary>
        private int AddStringToStringTable(string text)
        {
            var stringTablePart = GetSharedStringTable();

            if (stringTablePart.SharedStringTable == null)
            {
                stringTablePart.SharedStringTable = new SharedStringTable();
            }

            var items = stringTablePart.SharedStringTable.Elements<SharedStringItem>().ToArray();

            for (var i = 0; i < items.Length; i++)
            {
                if (items[i].InnerText == text)
                {
                    return i;
                }
            }

            stringTablePart.SharedStringTable.AppendChild(new SharedStringItem(new Text(text) { Space = SpaceProcessingModeValues.Preserve }));
            stringTablePart.SharedStringTable.Save();

            return stringTablePart.SharedStringTable.Elements<SharedStringItem>().Count() - 1;
        }

        /// <summary>
        /// Checks that the configured sheet exists, but the part returned is the workbook's first
        /// shared string table, which all sheets use.
        /// </summary>
        private SharedStringTablePart GetSharedStringTable()
        {
            var workbookPart = _spreadSheet.WorkbookPart;

            var sheet = workbookPart.Workbook.Descendants<Sheet>().Where(s => (string)s.Name == _sheetName).FirstOrDefault();
            if (sheet == null)
            {
                throw new ArgumentException("Sheet " + _sheetName + " not found in the template");
            }

            var stringTablePart = workbookPart.GetPartsOfType<SharedStringTablePart>().FirstOrDefault();

            return stringTablePart;
        }

        /// <summary>
        /// Throws ArgumentException when no sheet has the configured name; otherwise resolves the
        /// sheet's part through its relationship id.
        /// </summary>
        private WorksheetPart GetWorksheetPart()
        {
            var workbookPart = _spreadSheet.WorkbookPart;

            var sheet = workbookPart.Workbook.Descendants<Sheet>().Where(s => (string)s.Name == _sheetName).FirstOrDefault();
            if (sheet == null)
            {
                throw new ArgumentException("Sheet " + _sheetName + " not found in the template");
            }

            var worksheetPart = (WorksheetPart)workbookPart.GetPartById(sheet.Id);

            return worksheetPart;
        }

        /// <summary>
        /// Builds the chain of group templates from level 1 down to groupsNestingLevel, then
        /// attaches the item templates to the deepest group.
        /// </summary>
        private OutputTemplateNode BuildRootTemplateNode(int groupsNestingLevel, string groupValuePlaceHolder,
                                                         string[] valuesPlaceHolders)
        {
            var rootNode = new OutputTemplateNode();
            FillGroupToTemplateNode(rootNode, 1, groupsNestingLevel, groupValuePlaceHolder, valuesPlaceHolders, string.Empty);
            // groupValuePlaceHolder is a format string whose {0} takes the level number, so the
            // deepest node is named with groupsNestingLevel.
            var groupNode = FindChildGroupNodeByName(string.Format(groupValuePlaceHolder, groupsNestingLevel), rootNode);
            groupNode.Items = GetItemsTemplates(valuesPlaceHolders, groupNode, string.Format(groupValuePlaceHolder, 1));

            return rootNode;
        }

        /// <summary>
        /// Creates one template node per value placeholder; when a first-group placeholder is
        /// given, its column also widens the span searched for neighbouring styled cells.
        /// </summary>
        private IEnumerable<OutputTemplateNode> GetItemsTemplates(string[] valuesPlaceHolders, OutputTemplateNode bottomGroup = null, string firstGroupPlaceHolder = null)
        {
            var result = new List<OutputTemplateNode>();

            string[] placeHolders;
            if (firstGroupPlaceHolder != null)
            {
                placeHolders = valuesPlaceHolders.Concat(new string[] { firstGroupPlaceHolder }).ToArray();
            }
            else
            {
                placeHolders = valuesPlaceHolders;
            }

            // Nodes are created only for the value placeholders; the extra group placeholder is
            // used just for the neighbour span.
            foreach (var valuesPlaceHolder in valuesPlaceHolders)
            {
                var itemTemplateNode = GetItemTemplateNode(bottomGroup, valuesPlaceHolder);
                SaveMergedCellsInfo(itemTemplateNode);
                FillTemplateNodeSurroundedCellsTemplates(itemTemplateNode, placeHolders);
                result.Add(itemTemplateNode);
            }

            return result;
        }

        private OutputTemplateNode GetItemTemplateNode(OutputTemplateNode bottomGroup, string name)
        {
            var itemTemplateNode = new OutputTemplateNode
            {
                Name = name
            };

            var cellPositionAndStyle = GetCellPositionAndStyle(name);
            itemTemplateNode.CellPosition = cellPositionAndStyle.Item1;
            itemTemplateNode.StyleIndex = cellPositionAndStyle.Item2;

            if (bottomGroup != null)
            {
                // The offset is measured from the bottom group's template row, for example item at
                // C9 and group at B8 give 1.
                itemTemplateNode.VerticalOffsetToParentGroup = CalculateVerticalOffset(itemTemplateNode.CellPosition,
                                                                                       bottomGroup.CellPosition);
            }
            else
            {
                itemTemplateNode.VerticalOffsetToParentGroup = 0;
            }

            return itemTemplateNode;
        }

        private OutputTemplateNode FindChildGroupNodeByName(string name, OutputTemplateNode node)
        {
            if (node.Name == name)
            {
                return node;
            }

            return FindChildGroupNodeByName(name, node.ChildGroup);
        }

        /// <summary>
        /// Fills one group node from its placeholder cell and recurses once per level until
        /// currentLevel equals groupsNestingLevel, so the tree is a single ChildGroup chain.
        /// </summary>
        private void FillGroupToTemplateNode(OutputTemplateNode templateNode, int currentLevel, int groupsNestingLevel,
                                             string groupValuePlaceHolder, string[] valuesPlaceHolders, string parentCellPosition)
        {
            templateNode.Name = string.Format(groupValuePlaceHolder, currentLevel);
            templateNode.Level = currentLevel;
            var cellPositionAndStyle = GetCellPositionAndStyle(templateNode.Name);
            templateNode.CellPosition = cellPositionAndStyle.Item1;
            templateNode.StyleIndex = cellPositionAndStyle.Item2;
            SaveMergedCellsInfo(templateNode);
            // The neighbour span of a group row covers the value placeholders plus the level-1
            // group placeholder.
            var enhancedPlaceHolders = valuesPlaceHolders.Concat(new string[] { string.Format(groupValuePlaceHolder, 1) }).ToArray();
            FillTemplateNodeSurroundedCellsTemplates(templateNode, enhancedPlaceHolders);

            if (string.IsNullOrEmpty(parentCellPosition))
            {
                templateNode.VerticalOffsetToParentGroup = 0;
            }
            else
            {
                // The offset is this group's template row minus the parent group's template row.
                templateNode.VerticalOffsetToParentGroup = CalculateVerticalOffset(templateNode.CellPosition,
                                                                                   parentCellPosition);
            }

            if (currentLevel != groupsNestingLevel)
            {
                templateNode.ChildGroup = new OutputTemplateNode();
                FillGroupToTemplateNode(templateNode.ChildGroup, currentLevel + 1, groupsNestingLevel, groupValuePlaceHolder,
                                        valuesPlaceHolders, templateNode.CellPosition);
            }
        }

        /// <summary>
        /// Any merge range that starts on the template's row becomes the node's merge template,
        /// matched by row only; when several match, the last one read wins.
        /// </summary>
        private void SaveMergedCellsInfo(OutputTemplateNode templateNode)
        {
            var mergedCells = GetWorksheetPart().Worksheet.Elements<MergeCells>().FirstOrDefault();
            if (mergedCells != null)
            {
                foreach (var item in mergedCells)
                {
                    var mergedCell = (MergeCell)item;
                    var cellMatches = mergedCell.Reference.Value.Split(':');
                    var cellNumber = GetRowNumberOfCell(cellMatches[0]);
                    var rowOfStartCellNumber = GetRowNumberOfCell(templateNode.CellPosition);
                    if (cellNumber == rowOfStartCellNumber)
                    {
                       // The row digits are replaced with {0}, for example "B12:D12" on row 12
                       // becomes "B{0}:D{0}", later filled by string.Format.
                       templateNode.MergedCellsTemplate = mergedCell.Reference.Value.Replace(cellNumber.ToString(CultureInfo.InvariantCulture), "{0}");
                    }
                }
            }
        }

        /// <summary>
        /// Finds the leftmost and rightmost columns of all given placeholders and records the style
        /// of every existing cell in that span on the node's row.
        /// </summary>
        private void FillTemplateNodeSurroundedCellsTemplates(OutputTemplateNode templateNode, string[] placeHolders)
        {
            var surroundedCellsMaxColumnIndex = 0;
            var surroundedCellsMinColumnIndex = 0;
            var placeHolderIndex = 0;
            foreach (var placeholder in placeHolders)
            {
                var cellPosition = GetCellPositionAndStyle(placeholder).Item1;
                var columnName = GetColumnNameFromCellPostition(cellPosition);
                var columnIndex = ConvertColumnNameToIndex(columnName);
                if (columnIndex > surroundedCellsMaxColumnIndex)
                {
                    surroundedCellsMaxColumnIndex = columnIndex;
                }
                // placeHolderIndex == 0 lets the first placeholder set the minimum, since the
                // variable starts at 0.
                if (columnIndex < surroundedCellsMinColumnIndex || placeHolderIndex == 0)
                {
                    surroundedCellsMinColumnIndex = columnIndex;
                }
                placeHolderIndex++;
            }

            templateNode.SurroundedCellsTemplates = new List<EmptyNodeTemplate>();
            var rowNumber = GetRowNumberOfCell(templateNode.CellPosition);
            // For example, placeholders in B, C and E with the node at C8 check B8, D8 and E8; D8
            // is recorded if a cell exists there even without a placeholder.
            for (; surroundedCellsMinColumnIndex <= surroundedCellsMaxColumnIndex; ++surroundedCellsMinColumnIndex)
            {
                if (surroundedCellsMinColumnIndex == ConvertColumnNameToIndex(GetColumnNameFromCellPostition(templateNode.CellPosition)))
                    continue;
                var placeholderPosition = ConvertColumnIndexToName(surroundedCellsMinColumnIndex) + rowNumber.ToString();
                var cell = GetCell(placeholderPosition);
                if (cell != null)
                {
                    templateNode.SurroundedCellsTemplates.Add(new EmptyNodeTemplate()
                    {
                        StyleIndex = cell.StyleIndex != null ? cell.StyleIndex.Value : 0U,
                        ColumnName = ConvertColumnIndexToName(surroundedCellsMinColumnIndex),
                        RowOffset = 0
                    });
                }
            }
        }

        /// <summary>
        /// Converts a 1-based column number to letters. For example, 28: 27 % 26 = 1 gives 'B', (27
        /// - 1) / 26 = 1; then 0 % 26 gives 'A', so the result is "AB". Zero or less gives an empty
        /// string.
        /// </summary>
        private string ConvertColumnIndexToName(int columnNumber)
        {
            var convertedIndieces = new Stack<char>();
            while (columnNumber > 0)
            {
                var convertedIndex = (--columnNumber) % LettersCount;
                convertedIndieces.Push((char)(FirstLetter + convertedIndex));
                columnNumber = (columnNumber - convertedIndex) / LettersCount;
            }
            return new string(convertedIndieces.ToArray());
        }

        /// <summary>
        /// Reads the letters as base 26 with A = 1, right to left; for example, "AB" gives 2 * 1 +
        /// 1 * 26 = 28. Uppercase letters are expected.
        /// </summary>
        private int ConvertColumnNameToIndex(string name)
        {
            var columnIndex = 0;
            var degree = 1;
            for (var i = name.Length - 1; i >= 0; i--)
            {
                columnIndex += (name[i] - FirstLetter + 1) * degree;
                degree *= LettersCount;
            }
            return columnIndex;
        }

        /// <summary>
        /// The result is negative when the cell lies above the parent cell.
        /// </summary>
        private int CalculateVerticalOffset(string cellPosition, string parentCellPosition)
        {
            var cellRow = GetRowNumberOfCell(cellPosition);
            var parentCellRow = GetRowNumberOfCell(parentCellPosition);

            return cellRow - parentCellRow;
        }

        /// <summary>
        /// Takes the digits after the letters, for example "C12" gives 12.
        /// </summary>
        private int GetRowNumberOfCell(string cellPosition)
        {
            var regex = new Regex("([a-zA-Z]+)(\\d+)");

            var row = int.Parse(regex.Match(cellPosition).Groups[2].Value);

            return row;
        }

        /// <summary>
        /// Takes the leading letters, for example "C12" gives "C".
        /// </summary>
        private string GetColumnNameFromCellPostition(string cellPosition)
        {
            var regex = new Regex("([a-zA-Z]+)(\\d+)");

            var column = regex.Match(cellPosition).Groups[1].Value;

            return column;
        }

        /// <summary>
        /// Searches every cell in the worksheet and returns null when none has this reference.
        /// </summary>
        private Cell GetCell(string cellPosition)
        {
            var worksheetPart = GetWorksheetPart();
            return worksheetPart.Worksheet.Descendants<Cell>().FirstOrDefault(c => c.CellReference == cellPosition);
        }

        /// <summary>
        /// Finds the first shared string equal to the placeholder and returns the reference and
        /// style (0 when unset) of the first shared-string cell pointing at it; throws
        /// ArgumentException if either step finds nothing.
        /// </summary>
        private Tuple<string, uint> GetCellPositionAndStyle(string cellValue)
        {
            var stringTablePart = GetSharedStringTable();

            var i = 0;
            var sharedStringIndex = -1;
            foreach (var ssi in stringTablePart.SharedStringTable.Elements<SharedStringItem>())
            {
                if (ssi.InnerText == cellValue)
                {
                    sharedStringIndex = i;
                    break;
                }
                i++;
            }

            if (sharedStringIndex == -1)
            {
                throw new ArgumentException("Placeholder was not found inside template");
            }

            // A shared-string cell stores the string's index as its text, so matching on that
            // index finds cells showing the placeholder.
            foreach (var cell in GetWorksheetPart().Worksheet.Descendants<Cell>().Where(c => c.DataType != null))
            {
                if (cell.DataType.Value == CellValues.SharedString && cell.InnerText == sharedStringIndex.ToString())
                {
                    return new Tuple<string, uint>(cell.CellReference, cell.StyleIndex != null ? cell.StyleIndex.Value : 0U);
                }
            }

            throw new ArgumentException("Placeholder was not found inside template");
        }
    }
}
