/*
 * Converts a small markup of p, ul, li and subheading elements into a list of FormattedTextItem
 * objects. Parse wraps the input in a content root element, parses it as XML and maps each
 * top-level element through ParseElement, which recurses into lists. Malformed XML, unknown tags
 * and ul children that are not li are all rethrown as FormattedTextException.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

/// <summary>
/// Exception that is thrown when formatting text was unsupported.
/// </summary>
[global::System.Serializable]
internal class FormattedTextException : Exception
{
    public FormattedTextException(string formattedText, Exception inner)
        : base(string.Format("Unsupported formatted text: {0}", formattedText), inner)
    {
    }
}

/// <summary>
/// Implementation of the formatted text parser.
/// </summary>
internal class FormattedTextParser : IFormattedTextParser
{
    private const string RootTagStart = "<content>";
    private const string RootTagEnd = "</content>";

    public List<FormattedTextItem> Parse(string formattedText)
    {
        var result = new List<FormattedTextItem>();
        if (!string.IsNullOrEmpty(formattedText))
        {
            // A fragment such as "<p>a</p><p>b</p>" has two roots, which XElement.Parse rejects;
            // the wrapper gives it a single root. Input that already starts with the root tag is
            // left as it is.
            if (!formattedText.StartsWith(RootTagStart))
            {
                formattedText = RootTagStart + formattedText + RootTagEnd;
            }

            try
            {
                var xmlElement = XElement.Parse(formattedText);
                // Select is lazy, so ParseElement runs during AddRange, inside the try; this lets
                // its ArgumentException be caught below.
                result.AddRange(xmlElement.Elements().Select(this.ParseElement));
            }
            catch (Exception e) when (e is XmlException || e is ArgumentException || e is InvalidCastException)
            {
                // The message carries the wrapped text, not the caller's original string.
                throw new FormattedTextException(formattedText, e);
            }
        }

        return result;
    }

    private FormattedTextItem ParseElement(XElement element)
    {
        switch (element.Name.LocalName)
        {
            case "p":
                return new TextParagraph
                {
                    Text = element.Value
                };
            case "ul":
                // Cast runs inside ToList and throws InvalidCastException for any ul child that is
                // not li.
                return new BulletList(element.Elements().Select(this.ParseElement).Cast<ListItem>().ToList());
            case "li":
                // Elements() returns child elements only, so bare text placed directly inside li
                // is dropped.
                return new ListItem(element.Elements().Select(this.ParseElement).ToList());
            case "subheading":
                return new Subheading
                {
                    Text = element.Value
                };
            default:
                throw new ArgumentException(element.Name.LocalName);
        }
    }
}
