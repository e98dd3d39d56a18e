using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Ixdalin.ST.SystemsDesigner.Common.UI
{
    /// <summary>
    /// <see cref="FormattedTextBehavior" /> contains the attached properties necessary for text formatting of any text based
    /// control. The usage is FormattedText is almost identical to UniformGrid's usage of Rows and Columns. It will allow you
    /// to set text that is normally not supported in text based controls: bold, italics and underline. A FormattedText's
    /// format macros look like this: Normal text <Bold>This text is bold</Bold> This text is <Italic>italic</Italic> Normal
    /// text <Underline>That is underlined</Underline> The attached property FormattedText, that has an implicit setter and an
    /// explicit setter, is of type <see cref="string"/> that contains the above macros. Attach FormattedTextBehavior.FormattedText
    /// to any text based control and set the macros. See sample for exact usage.
    /// </summary>
    public class FormattedTextBehavior
    {
        /// <summary>
        /// The attached dependency property, FormattedText, required for the usage of FormattedTextBehavior. Default value is "".
        /// </summary>
        public static readonly DependencyProperty FormattedTextProperty =
            DependencyProperty.RegisterAttached(
                "FormattedText",
                typeof(string),
                typeof(FormattedTextBehavior),
                new UIPropertyMetadata("", FormattedTextChanged));

        /// <summary>
        /// Gets the string (macro) that coontains the text being formatted.
        /// </summary>
        /// <param name="obj">The object upon which the formatting will be applied.</param>
        /// <returns>A string containing the text macro.</returns>
        /// <exception cref="ArgumentNullException">Thrown if obj is null.</exception>
        public static string GetFormattedText(DependencyObject obj)
        {
            if (null == obj)
            {
                throw new ArgumentNullException("obj");
            }

            return (string)obj.GetValue(FormattedTextProperty);
        }

        /// <summary>
        /// Sets the string (macro) that coontains the text being formatted.
        /// </summary>
        /// <param name="obj">The object upon which the formatting will be applied.</param>
        /// <param name="value">A string containing the text macro.</param>
        /// <exception cref="ArgumentNullException">Thrown if obj is null.</exception>
        public static void SetFormattedText(DependencyObject obj, string value)
        {
            if (null == obj)
            {
                throw new ArgumentNullException("obj");
            }

            obj.SetValue(FormattedTextProperty, value);
        }

        /// <summary>
        /// The callback event that gets fired when the FormattedText property changes. Applies formatting to the text.
        /// </summary>
        /// <param name="sender">The object where the property was changed.</param>
        /// <param name="e">DependencyPropertyChangedEventArgs, not used in this method.</param>
        private static void FormattedTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // Only TextBlock is handled. On any other element the value is stored but nothing is
            // rendered.
            TextBlock textBlock = sender as TextBlock;
            string value = e.NewValue as string;
            if (null != textBlock)
            {
                // Old inlines are cleared first, so null or empty text leaves the block blank
                // rather than showing stale content.
                textBlock.Inlines.Clear();
                if (!string.IsNullOrEmpty(value))
                {
                    textBlock.Inlines.AddRange(FormatText(value));
                }
            }
        }

        /// <summary>
        /// Formats the string returning the appropriate FlowDocument formated objecets.
        /// </summary>
        /// <param name="text">The text (macro) being formatted</param>
        /// <returns>An array of run objects that represent FlowDocument objects that represent the formatted text.</returns>
        private static IEnumerable<Inline> FormatText(string text)
        {
            // Tags do not nest: markup inside a tagged span stays literal text in its Value.
            var taggedTexts = SplitTaggedText(text);
            var elements = new List<Inline>();
            foreach (TaggedText taggedText in taggedTexts)
            {
                // Untagged text has a null Tag and falls to default. Tags other than these three
                // render their inner text as a plain run.
                switch (taggedText.Tag?.ToUpper(CultureInfo.InvariantCulture))
                {
                    case "BOLD":
                        elements.Add(new Bold(new Run(taggedText.Value)));
                        break;
                    case "ITALIC":
                        elements.Add(new Italic(new Run(taggedText.Value)));
                        break;
                    case "HLINK":
                        Hyperlink hyperlink = new Hyperlink(new Run(taggedText.Value));
                        if (taggedText.Attributes.TryGetValue("COMMAND", out var hyperlinkCommand))
                        {
                            // The attribute value is used as a binding path on the hyperlink's
                            // data context, e.g. <hlink command=OpenCommand>here</hlink>.
                            hyperlink.SetBinding(Hyperlink.CommandProperty, hyperlinkCommand);
                        }
                        elements.Add(hyperlink);
                        break;
                    default:
                        elements.Add(new Run(taggedText.Value));
                        break;
                }
            }

            return elements;
        }

        /// <summary>
        /// Splits the incoming text into logical chunks.
        /// </summary>
        /// <param name="taggedText">The text to be split (tagged = macro).</param>
        /// <returns>An array of TaggedText objects.</returns>
        private static IEnumerable<TaggedText> SplitTaggedText(string taggedText)
        {
            var collection = new List<TaggedText>();
            // Each pass consumes text up to the end of one tagged chunk. Example: "a
            // <bold>b</bold> c" gives "a ", BOLD "b" and " c".
            while (!string.IsNullOrEmpty(taggedText))
            {
                TextChunk chunk = FindChunk(taggedText);
                if (null == chunk)
                {
                    // No complete tag remains, so all remaining text, including any later tags,
                    // becomes one plain run.
                    collection.Add(new TaggedText { Tag = null, Value = taggedText });
                    taggedText = null;
                }
                else
                {
                    if (chunk.StartIndex > 0)
                    {
                        collection.Add(
                            new TaggedText { Tag = null, Value = taggedText.Substring(0, chunk.StartIndex) });
                    }

                    collection.Add(
                        new TaggedText(chunk.OpeningTag)
                        {
                            Value = taggedText.Substring(
                                        chunk.StartIndex + chunk.OpeningTag.Length,
                                        chunk.EndIndex - chunk.StartIndex - chunk.OpeningTag.Length
                                        - chunk.ClosingTag.Length)
                        });

                    // EndIndex points just past the closing tag.
                    taggedText = taggedText.Substring(chunk.EndIndex);
                }
            }

            return collection;
        }

        /// <summary>
        /// Finds a tagged chunk in the text.
        /// </summary>
        /// <param name="text">The text to be inspected.</param>
        /// <returns>A TextChunk object holding the location of the found tags.</returns>
        private static TextChunk FindChunk(string text)
        {
            int startIndex = -1;
            TextChunk chunk = null;

            // Next line is needed for opening tag recognition with escape character. 
            // I.e. if we want to show in control "<h>" user has to type "\<h>". Result: "<h>" 
            do
            {
                // Starting at startIndex + 1, the first search begins at 0. A '<' preceded by a
                // backslash is skipped as a tag start.
                startIndex = text.IndexOf('<', startIndex + 1);
                // At index 0 there is no preceding character to check, so a leading '<' is always
                // taken as a tag. -1 means none was found.
                if (startIndex <= 0)
                {
                    break;
                }
            }
            while (text.ElementAt(startIndex - 1).Equals('\\'));

            if (startIndex < 0)
            {
                return chunk;
            }

            int endOpeningTagIndex = startIndex;
            // Without a '>' after the '<', no chunk is returned.
            while (endOpeningTagIndex < text.Length && !text.ElementAt(endOpeningTagIndex).Equals('>'))
            {
                endOpeningTagIndex++;
            }

            if (endOpeningTagIndex < text.Length)
            {
                var openingTagText = text.Substring(startIndex, endOpeningTagIndex - startIndex + 1);
                // The tag name is the first word of the opening tag, so attributes are not part of
                // the closing tag searched for.
                var tagName = openingTagText.Split('<', '>', ' ').FirstOrDefault(item => !string.IsNullOrEmpty(item));
                var closingTagText = string.Format("</{0}>", tagName);
                // The search compares case, so "<Bold>x</bold>" finds no closing tag and yields no
                // chunk.
                var endIndex = text.IndexOf(closingTagText, endOpeningTagIndex);
                if (endIndex > 0)
                {
                    // Example "x<b>y</b>z": start 1, closing tag at 5, EndIndex 9. The caller then
                    // extracts Value "y" and continues with "z".
                    chunk = new TextChunk
                    {
                        OpeningTag = openingTagText,
                        ClosingTag = closingTagText,
                        StartIndex = startIndex,
                        EndIndex = endIndex + closingTagText.Length
                    };
                }
            }

            return chunk;
        }

        private class TaggedText
        {
            public TaggedText()
                : this(null)
            {
            }

            public TaggedText(string openingTag)
            {
                Attributes = new Dictionary<string, string>();

                if (!string.IsNullOrEmpty(openingTag))
                {
                    // Parts are split on spaces, so a quoted value containing a space is broken up
                    // and dropped.
                    var tagAndAttr = openingTag.Split(' ', '<', '>').Where(item => !string.IsNullOrEmpty(item)).ToList();

                    Tag = tagAndAttr[0].ToUpperInvariant();

                    for (int i = 1; i < tagAndAttr.Count; i++)
                    {
                        // Parts that do not split into exactly two pieces, such as a value
                        // containing '=', are ignored.
                        var attributes = tagAndAttr[i].Split('=').Where(item => !string.IsNullOrEmpty(item)).ToList();
                        if (attributes.Count == 2)
                        {
                            // Keys are upper-cased and quotes are trimmed. A repeated attribute
                            // name throws from Dictionary.Add.
                            Attributes.Add(attributes[0].Trim('"').ToUpperInvariant(), attributes[1].Trim('"'));
                        }
                    }
                }
            }

            public string Tag { get; set; }

            public Dictionary<string, string> Attributes { get; set; }

            public string Value { get; set; }
        }

        private class TextChunk
        {
            public string OpeningTag { get; set; }

            public string ClosingTag { get; set; }

            public int StartIndex { get; set; }

            public int EndIndex { get; set; }
        }
    }
}
