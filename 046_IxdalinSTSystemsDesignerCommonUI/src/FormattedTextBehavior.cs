/*
 * Attached string property that fills a TextBlock's inlines from text with simple tags.
 * SplitTaggedText uses FindChunk to find the first tag and its closing tag, emits any text before
 * it and the tagged piece, then repeats on the rest. FormatText turns BOLD, ITALIC and HLINK
 * pieces into Bold, Italic and Hyperlink inlines and everything else into plain runs. A
 * hyperlink's COMMAND attribute becomes the binding path of its command. Tags do not nest: markup
 * inside a tagged piece appears as literal text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Ixdalin.ST.SystemsDesigner.Common.UI
{
    public class FormattedTextBehavior
    {
        public static readonly DependencyProperty FormattedTextProperty =
            DependencyProperty.RegisterAttached("FormattedText", typeof(string), typeof(FormattedTextBehavior),
                new UIPropertyMetadata(string.Empty, FormattedTextChanged));

        public static string GetFormattedText(DependencyObject obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            return (string)obj.GetValue(FormattedTextProperty);
        }

        public static void SetFormattedText(DependencyObject obj, string value)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            obj.SetValue(FormattedTextProperty, value);
        }

        private static void FormattedTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            TextBlock textblock = sender as TextBlock;
            string newValue = e.NewValue as string;

            // Null or empty text clears the inlines, so the previous text does not stay displayed.
            if (textblock != null)
            {
                textblock.Inlines.Clear();
                if (!string.IsNullOrEmpty(newValue))
                {
                    textblock.Inlines.AddRange(FormatText(newValue));
                }
            }
        }

        private static IEnumerable<Inline> FormatText(string text)
        {
            var taggedTexts = SplitTaggedText(text);

            var result = new List<Inline>();
            foreach (var item in taggedTexts)
            {
                // Tags are already upper-cased by TaggedText, and plain pieces have a null tag, so
                // they fall to the default branch; an unknown tag such as <u>x</u> yields a plain
                // run "x" with its tags dropped.
                switch (item.Tag?.ToUpper(CultureInfo.InvariantCulture))
                {
                    case "BOLD":
                        result.Add(new Bold(new Run(item.Value)));
                        break;
                    case "ITALIC":
                        result.Add(new Italic(new Run(item.Value)));
                        break;
                    case "HLINK":
                        var link = new Hyperlink(new Run(item.Value));
                        if (item.Attributes.TryGetValue("COMMAND", out string commandPath))
                        {
                            // The attribute value is used as a binding path against the
                            // hyperlink's data context. For example, <hlink
                            // command=OpenCommand>open</hlink> binds Command to OpenCommand; the
                            // attribute name is matched without regard to case because TaggedText
                            // upper-cases it.
                            link.SetBinding(Hyperlink.CommandProperty, commandPath);
                        }

                        result.Add(link);
                        break;
                    default:
                        result.Add(new Run(item.Value));
                        break;
                }
            }

            return result;
        }

        private static IEnumerable<TaggedText> SplitTaggedText(string taggedText)
        {
            var result = new List<TaggedText>();

            // Each pass either ends the loop, when no chunk is found, or removes everything up to
            // the end of the chunk it found.
            while (!string.IsNullOrEmpty(taggedText))
            {
                var textChunk = FindChunk(taggedText);
                if (textChunk == null)
                {
                    result.Add(new TaggedText
                    {
                        Tag = null,
                        Value = taggedText,
                    });
                    taggedText = null;
                }
                else
                {
                    if (textChunk.StartIndex > 0)
                    {
                        result.Add(new TaggedText
                        {
                            Tag = null,
                            Value = taggedText.Substring(0, textChunk.StartIndex),
                        });
                    }

                    // Example with "a<b>xy</b>c": StartIndex 1, opening tag length 3, closing tag
                    // length 4, EndIndex 10. The value is Substring(4, 10 - 1 - 3 - 4 = 2), which
                    // is "xy", and "c" is left for the next pass.
                    result.Add(new TaggedText(textChunk.OpeningTag)
                    {
                        Value = taggedText.Substring(textChunk.StartIndex + textChunk.OpeningTag.Length,
                                        textChunk.EndIndex - textChunk.StartIndex - textChunk.OpeningTag.Length - textChunk.ClosingTag.Length),
                    });
                    taggedText = taggedText.Substring(textChunk.EndIndex);
                }
            }

            return result;
        }

        private static TextChunk FindChunk(string text)
        {
            int startIndex = -1;
            TextChunk returnValue = null;

            do
            {
                startIndex = text.IndexOf('<', startIndex + 1);
                // Index 0 must leave the loop before the while test reads the character at index
                // -1; -1 means there is no further '<'. A '<' preceded by a backslash is skipped,
                // but the backslash itself stays in the output text.
                if (startIndex <= 0)
                {
                    break;
                }
            }
            while (text.ElementAt(startIndex - 1).Equals('\\'));

            if (startIndex < 0)
            {
                return returnValue;
            }

            int endOfOpeningTag = startIndex;
            // If the first unescaped '<' has no '>' after it, or its tag has no closing tag, no
            // chunk is returned. The caller then shows all remaining text literally, including any
            // later tags.
            while (endOfOpeningTag < text.Length && !text.ElementAt(endOfOpeningTag).Equals('>'))
            {
                endOfOpeningTag++;
            }

            if (endOfOpeningTag >= text.Length)
            {
                return returnValue;
            }

            string openingTag = text.Substring(startIndex, endOfOpeningTag - startIndex + 1);
            // The tag name is the first non-empty token of the opening tag, so "<hlink
            // command=Open>" gives "hlink" and the closing tag "</hlink>".
            string tag = openingTag.Split('<', '>', ' ').FirstOrDefault(item => !string.IsNullOrEmpty(item));
            string closingTag = string.Format("</{0}>", tag);
            // Searched after the opening tag and with case-sensitive matching, so the closing tag
            // must have the same case as the opening one.
            int endTagIndex = text.IndexOf(closingTag, endOfOpeningTag);

            if (endTagIndex > 0)
            {
                returnValue = new TextChunk
                {
                    OpeningTag = openingTag,
                    ClosingTag = closingTag,
                    StartIndex = startIndex,
                    EndIndex = endTagIndex + closingTag.Length,
                };
            }

            return returnValue;
        }

        private class TaggedText
        {
            public TaggedText()
                : this(null)
            {
            }

            /// <summary>
            /// The opening tag is split on spaces and angle brackets. The first token is the
            /// upper-cased tag, and every later token of the form key=value becomes an attribute
            /// with an upper-cased key and quotes trimmed from both parts. Tokens without exactly
            /// two non-empty parts are ignored, a value that contains a space is cut at it, and a
            /// repeated attribute name makes Dictionary.Add throw.
            /// </summary>
            public TaggedText(string openingTag)
            {
                Attributes = new Dictionary<string, string>();
                if (!string.IsNullOrEmpty(openingTag))
                {
                    List<string> tags = openingTag.Split(' ', '<', '>').Where(item => !string.IsNullOrEmpty(item)).ToList();
                    Tag = tags[0].ToUpperInvariant();
                    for (int i = 1; i < tags.Count; i++)
                    {
                        List<string> attributes = tags[i].Split('=').Where(item => !string.IsNullOrEmpty(item)).ToList();
                        if (attributes.Count == 2)
                        {
                            Attributes.Add(attributes[0].Trim('\"').ToUpperInvariant(), attributes[1].Trim('\"'));
                        }
                    }
                }
            }

            public string Tag { get; set; }
            public Dictionary<string, string> Attributes { get; set; }
            public string Value { get; set; }
        }

        /// <summary>
        /// EndIndex is exclusive: it points one past the closing tag.
        /// </summary>
        private class TextChunk
        {
            public string OpeningTag { get; set; }
            public string ClosingTag { get; set; }
            public int StartIndex { get; set; }
            public int EndIndex { get; set; }
        }
    }
}
