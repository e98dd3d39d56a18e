/*
 * Fills a Word template with grouped report data. The constructor builds an in-memory document
 * from the template, and ReplacePlaceHolders fills title placeholders anywhere in it.
 * WriteOutputData first stores the placeholder strings and calls FindDataTemplates, which cuts the
 * template paragraphs out of the body and splits them into per-level group templates and one item
 * template. It then walks the group tree and inserts filled clones one after another. The shared
 * cursor _lastParagraph keeps the clones in order. SaveTo writes a copy of the document and can
 * follow any of these calls.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Output.Imp
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Ixdalin.ST.SystemsDesigner.Common.Model;
    using Ixdalin.ST.SystemsDesigner.Foundation;
    using DocumentFormat.OpenXml.Packaging;
    using DocumentFormat.OpenXml.Wordprocessing;
    using Text = DocumentFormat.OpenXml.Wordprocessing.Text;
    using ListItem = Ixdalin.ST.SystemsDesigner.Common.Model.ListItem;

    internal class WordDocumentBuilder : IOutputReportBuilder
    {
        /// <summary>
        /// Style id given to paragraphs that are rendered as bullet list entries.
        /// </summary>
        private const string ListParagraphStyle = "ListParagraph";
        private readonly WordprocessingDocument _wordDocument;
        private readonly Document _document;
        private readonly string _language;

        /// <summary>
        /// Group heading templates keyed by group level, starting at 1. A level whose heading
        /// paragraphs were not found has no entry, and its groups produce no heading.
        /// </summary>
        private readonly Dictionary<int, WordTemplateNode> _groupsTemplates = new Dictionary<int, WordTemplateNode>();
        private WordTemplateNode _itemTemplate;
        /// <summary>
        /// Insertion cursor: each new paragraph goes right after it and then becomes the cursor, so
        /// the output keeps the walk order.
        /// </summary>
        private Paragraph _lastParagraph;
        /// <summary>
        /// Group placeholders are format strings that take the group level as {0}; these fields are
        /// set by every WriteOutputData call.
        /// </summary>
        private string _groupValuePlaceholder;
        private string _groupIndexPlaceholder;
        private string _itemIndexPlaceholder;
        private string[] _propertiesPlaceholders;

        internal WordDocumentBuilder(string language, string templatePath)
        {
            _wordDocument = WordprocessingDocument.CreateFromTemplate(templatePath);
            _document = _wordDocument.MainDocumentPart.Document;
            _language = language;
        }

        public void Dispose()
        {
            _wordDocument.Dispose();
        }

        public void SaveTo(string path)
        {
            // Clone writes a copy to the path and only that copy is disposed, so this builder's
            // document stays open for more edits or saves.
            _wordDocument.Clone(path).Dispose();
        }

        public void ReplacePlaceHolders(Dictionary<string, string> placeHolderValues)
        {
            ArgumentChecker.ThrowIfNull(() => placeHolderValues);

            // Values are widened to object to fit ReplaceTextsPlaceholders, which writes string
            // values only. The scan covers the whole document, including data rows already
            // inserted.
            ReplaceTitlePlaceholders(
                placeHolderValues
                    .Select(p => new { Key = p.Key, Value = (object)p.Value })
                    .ToDictionary(a => a.Key, a => a.Value));
        }

        public void WriteOutputData<T>(
            OutputData<T> outputData,
            int groupsNestingLevel,
            string groupValuePlaceholder,
            string groupIndexPlaceholder,
            string itemIndexPlaceholder,
            string[] supportedPlaceholders,
            IColumnProvider columnProvider = null)
        {
            ArgumentChecker.ThrowIfNull(() => outputData);

            _groupValuePlaceholder = groupValuePlaceholder;
            _groupIndexPlaceholder = groupIndexPlaceholder;
            _itemIndexPlaceholder = itemIndexPlaceholder;
            _propertiesPlaceholders = supportedPlaceholders;

            // Must run before any insertion because it sets the cursor and the templates and
            // removes the template paragraphs from the body.
            FindDataTemplates(groupsNestingLevel);

            // One 1-based running group number per level 1..groupsNestingLevel; a 0 means that
            // level has not been reached yet.
            var groupIndexes = new Dictionary<int, int>();
            for (int i = 1; i <= groupsNestingLevel; i++)
            {
                groupIndexes.Add(i, 0);
            }

            // Level 0 is the root, which has no group of its own.
            InsertData(
                outputData: outputData,
                groupLevel: 0,
                groupsIndexes: groupIndexes,
                handler: outputData.ItemPropertiesHandler);
        }

        private void InsertData<T>(OutputData<T> outputData, int groupLevel, Dictionary<int, int> groupsIndexes, ItemPropertiesHandler<T> handler)
        {
            // When groups exist, the items at this level are ignored and only the groups are
            // rendered.
            if (outputData.Groups != null && outputData.Groups.Any())
            {
                var groups = outputData.Groups.ToList();
                for (int i = 0; i < groups.Count; i++)
                {
                    // Numbers restart for each parent group: two subgroups under any group are
                    // numbered 1 and 2. The indexer adds the key if the data nests deeper than
                    // groupsNestingLevel.
                    groupsIndexes[groupLevel + 1] = i + 1;
                    InsertGroupData(groups[i], groupLevel + 1, groupsIndexes, outputData.ItemPropertiesHandler);
                }

                return;
            }

            InsertItems(outputData, groupLevel, groupsIndexes, outputData.ItemPropertiesHandler);
        }

        private void InsertGroupData<T>(
            GroupedOutputData<T> groupedData,
            int groupLevel,
            Dictionary<int, int> groupsIndexes,
            ItemPropertiesHandler<T> handler)
        {
            // With no template for this level the heading is skipped, but the group's contents are
            // still rendered.
            if (_groupsTemplates.TryGetValue(groupLevel, out var template))
            {
                template.Paragraphs.ForEach(p =>
                {
                    // Clones are filled so that the template paragraph stays untouched for the
                    // next group.
                    var newParagraph = p.CloneNode(true) as Paragraph;
                    ReplaceGroupPlaceholders(newParagraph, groupLevel, groupsIndexes, groupedData.Name);

                    _document.Body.InsertAfter(newParagraph, _lastParagraph);
                    _lastParagraph = newParagraph;
                });
            }

            // Recurses into this group's own subgroups or items at the deeper level.
            InsertData(groupedData, groupLevel, groupsIndexes, handler);
        }

        private void InsertItems<T>(OutputData<T> data, int maxGroupLevel, Dictionary<int, int> groupsIndexes, ItemPropertiesHandler<T> handler)
        {
            // Computed once per item list. For the 2nd subgroup inside the 3rd top group it maps
            // the level-1 index placeholder to "3" and the level-2 one to "2".
            var groupIndexesPlaceholders = GetGroupIndexesPlaceholders(maxGroupLevel, _groupIndexPlaceholder, groupsIndexes);

            var itemsList = data.Items.ToList();
            for (int itemIndex = 0; itemIndex < itemsList.Count; itemIndex++)
            {
                _itemTemplate.Paragraphs.ForEach(paragraph =>
                {
                    var newParagraph = paragraph.CloneNode(true) as Paragraph;

                    // A fresh dictionary is built for each cloned paragraph; Add throws if a
                    // property placeholder equals the item index or a group index key.
                    var placeholderValues = new Dictionary<string, object>(groupIndexesPlaceholders);
                    // Item numbers are 1-based and restart in each innermost group.
                    placeholderValues.Add(_itemIndexPlaceholder, (itemIndex + 1).ToString());

                    _propertiesPlaceholders.ForEach(placeholder =>
                    {
                        // Values are objects, so they can be a plain string or FormattedText.
                        placeholderValues.Add(placeholder, handler.GetPropertyValue(placeholder, itemsList[itemIndex], _language));
                    });

                    // Only string values are substituted here; FormattedText keys stay in the text
                    // for the next step.
                    ReplaceTextsPlaceholders(newParagraph.Descendants<Text>(), placeholderValues);

                    // A handled paragraph has already been expanded into new paragraphs, so the
                    // placeholder clone itself is dropped.
                    if (!HandleFormattedPlaceholders(newParagraph, placeholderValues))
                    {
                        _document.Body.InsertAfter(newParagraph, _lastParagraph);
                        _lastParagraph = newParagraph;
                    }
                });
            }
        }

        private void ReplaceTitlePlaceholders(Dictionary<string, object> placeholderValues)
        {
            ReplaceTextsPlaceholders(_document.Descendants<Text>(), placeholderValues);
        }

        private void FindDataTemplates(int groupsNestingLevel)
        {
            // Cleared so that a repeated WriteOutputData call does not throw on Add for existing
            // levels.
            _groupsTemplates.Clear();

            // Placeholders that belong to item rows: every property placeholder plus the item
            // index.
            var basePlaceHolders = new List<string>(_propertiesPlaceholders);
            basePlaceHolders.Add(_itemIndexPlaceholder);

            // The first paragraph holding any property placeholder or any group placeholder from
            // level 1 up marks the start of the data template.
            var itemGroupPlaceholders = new List<string>(_propertiesPlaceholders);
            itemGroupPlaceholders.AddRange(GetPossibleGroupPlaceholders(1, groupsNestingLevel, _groupValuePlaceholder, _groupIndexPlaceholder));

            var firstItemPlaceholder = _document.Descendants<Paragraph>().FirstOrDefault(p => ContainsPlaceholder(p, itemGroupPlaceholders));

            // If no paragraph matches, nothing is removed and the templates keep their previous
            // values.
            if (firstItemPlaceholder != null)
            {
                // In actual document title can be inserted after data
                _lastParagraph = _document.Descendants<Paragraph>().LastOrDefault(p => p.IsBefore(firstItemPlaceholder));
                // Everything from the first template paragraph to the end of the document is cut
                // out. With a null cursor, that is every paragraph.
                var paragraphsToRemove = _document.Descendants<Paragraph>().Where(p => _lastParagraph == null || p.IsAfter(_lastParagraph)).ToList();
                paragraphsToRemove.ForEach(p => p.Remove());

                // Item template must be taken without title placeholder paragraphs
                var itemParagraphs = paragraphsToRemove;
                // Each level's heading is the run of paragraphs before the first one that holds
                // item placeholders or deeper-level group placeholders. Example with nesting 2 and
                // paragraphs [L1 heading, L2 heading, item]: level 1 finds index 1, giving [L1
                // heading]; level 2 then searches item placeholders only, finds index 1 in [L2
                // heading, item], and gives [L2 heading].
                for (int groupRenderedLevel = 1; groupRenderedLevel <= groupsNestingLevel; groupRenderedLevel++)
                {
                    var groupPlaceholders = new List<string>(basePlaceHolders);
                    groupPlaceholders.AddRange(GetPossibleGroupPlaceholders(groupRenderedLevel + 1, groupsNestingLevel, _groupValuePlaceholder, _groupIndexPlaceholder));

                    // At index 0 an empty heading template is still stored. With no match, the
                    // level gets no entry and the paragraphs carry over unchanged.
                    if (TryFindFirstPlaceholderIndex(itemParagraphs, groupPlaceholders, out int index))
                    {
                        WordTemplateNode groupTemplate = new WordTemplateNode()
                        {
                            Paragraphs = itemParagraphs.Take(index).ToList()
                        };

                        _groupsTemplates.Add(groupRenderedLevel, groupTemplate);

                        itemParagraphs = itemParagraphs.Skip(index).ToList();
                    }
                }

                // Whatever is left is repeated once for each item.
                _itemTemplate = new WordTemplateNode()
                {
                    Paragraphs = itemParagraphs
                };
            }
        }

        private bool TryFindFirstPlaceholderIndex(List<Paragraph> paragraphs, List<string> placeHolders, out int index)
        {
            index = 0;
            // Returns false with index equal to the count when no paragraph matches.
            while (index < paragraphs.Count && !ContainsPlaceholder(paragraphs[index], placeHolders))
            {
                index++;
            }

            return index < paragraphs.Count;
        }

        /// <summary>
        /// For example, min 2 and max 3 yields four strings, the value and index placeholders of
        /// levels 2 and 3. The list is empty when min is greater than max.
        /// </summary>
        private List<string> GetPossibleGroupPlaceholders(int minGroupLevel, int maxGroupLevel, string groupValuePlaceholder, string groupIndexPlaceholder)
        {
            var result = new List<string>();

            for (int groupLevel = minGroupLevel; groupLevel <= maxGroupLevel; groupLevel++)
            {
                result.Add(string.Format(groupValuePlaceholder, groupLevel));
                result.Add(string.Format(groupIndexPlaceholder, groupLevel));
            }

            return result;
        }

        private bool ContainsPlaceholder(Paragraph paragraph, List<string> placeHolders)
        {
            // A placeholder is found only when it lies whole inside one Text element; one split
            // across runs is not seen.
            return paragraph.Descendants<Text>().Any(t => placeHolders.Any(p => t.Text.Contains(p)));
        }

        private void ReplaceGroupPlaceholders(Paragraph paragraph, int groupLevel, Dictionary<int, int> groupsIndexes, string groupValue)
        {
            // Index placeholders cover levels 1 up to this one, but only this level's group value
            // is filled in.
            var placeholderValues = GetGroupIndexesPlaceholders(groupLevel, _groupIndexPlaceholder, groupsIndexes);
            placeholderValues.Add(string.Format(_groupValuePlaceholder, groupLevel), groupValue);

            ReplaceTextsPlaceholders(paragraph.Descendants<Text>(), placeholderValues);
        }

        private Dictionary<string, object> GetGroupIndexesPlaceholders(int groupLevel, string groupIndexPlaceholder, Dictionary<int, int> groupsIndexes)
        {
            var result = new Dictionary<string, object>();

            for (int i = 1; i <= groupLevel; i++)
            {
                result.Add(string.Format(groupIndexPlaceholder, i), groupsIndexes[i].ToString());
            }

            return result;
        }

        /// <summary>
        /// Reports true when any key occurs, even if its value is not a string and the text was
        /// left unchanged.
        /// </summary>
        private bool ReplaceTextsPlaceholders(IEnumerable<Text> texts, Dictionary<string, object> placeholderValues)
        {
            var isAnyReplaced = false;
            foreach (var text in texts)
            {
                placeholderValues.ForEach(p =>
                {
                    if (text.Text.Contains(p.Key))
                    {
                        isAnyReplaced = true;
                        if (p.Value is string value)
                        {
                            text.Text = text.Text.Replace(p.Key, value);
                        }
                    }
                });
            }

            return isAnyReplaced;
        }

        private bool HandleFormattedPlaceholders(Paragraph paragraph, Dictionary<string, object> placeholderValues)
        {
            var textElements = paragraph.Descendants<Text>().ToList();

            // This applies only to a paragraph whose single Text element is exactly the key. Such
            // text survives the string pass because FormattedText values are not written.
            if (textElements.Count == 1 && placeholderValues.ContainsKey(textElements[0].Text))
            {
                if (placeholderValues[textElements[0].Text] is FormattedText formattedText)
                {
                    // If Items is null, nothing is written but true is still returned, so the
                    // placeholder paragraph disappears.
                    formattedText?.Items?.ForEach(item => AddFormattedItemToDocument(paragraph, item, -1));
                    return true;
                }
            }

            return false;
        }

        private void AddFormattedItemToDocument(Paragraph originalParagraph, FormattedTextItem item, int currentListLevel)
        {
            if (item is TextParagraph textParagraph)
            {
                // The original paragraph is cloned to keep its formatting; its one Text element
                // takes the item text, and null becomes empty.
                var newParagraph = originalParagraph.CloneNode(true) as Paragraph;
                newParagraph.Descendants<Text>().First().Text = textParagraph.Text ?? "";

                AddListStyling(newParagraph, currentListLevel);

                _document.Body.InsertAfter(newParagraph, _lastParagraph);
                _lastParagraph = newParagraph;
            }
            else if (item is BulletList bulletList)
            {
                foreach (var listItem in bulletList.Items)
                {
                    // Each BulletList goes one level deeper. A ListItem keeps its level, so its
                    // text sits beside the bullets, and a list nested inside it goes one level
                    // further.
                    AddFormattedItemToDocument(originalParagraph, listItem, currentListLevel + 1);
                }
            }
            else if (item is ListItem listItem)
            {
                foreach(var innerItem in listItem.Items)
                {
                    AddFormattedItemToDocument(originalParagraph, innerItem, currentListLevel);
                }
            }
        }

        private void AddListStyling(Paragraph paragraph, int currentListLevel)
        {
            // A negative level means the paragraph is outside any list and keeps the template
            // styling.
            if (currentListLevel >= 0)
            {
                // Templates without paragraph properties get no bullets. SpacingBetweenLines is
                // created when it is missing.
                var paragraphProperties = paragraph.Descendants<ParagraphProperties>().FirstOrDefault();

                // Templates without paragraph properties get no bullets.
                if (paragraphProperties != null)
                {
                    paragraphProperties.ParagraphStyleId = new ParagraphStyleId { Val = ListParagraphStyle };
                    // Points at numbering instance 1 of the document's numbering part, at the
                    // level given by list depth.
                    paragraphProperties.NumberingProperties = new NumberingProperties()
                    {
                        NumberingId = new NumberingId { Val = 1 },
                        NumberingLevelReference = new NumberingLevelReference { Val = currentListLevel }
                    };
                    if (paragraphProperties.SpacingBetweenLines == null)
                    {
                        paragraphProperties.SpacingBetweenLines = new SpacingBetweenLines();
                    }
                    // Zero spacing before and after keeps consecutive bullet lines together.
                    paragraphProperties.SpacingBetweenLines.Before = "0";
                    paragraphProperties.SpacingBetweenLines.After = "0";
                }
            }
        }
    }
}
