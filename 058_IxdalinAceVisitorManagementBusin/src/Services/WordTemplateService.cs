/*
 * Fills Word templates held as bytes. Each public method copies the template into a fresh
 * MemoryStream, opens it as an editable WordprocessingDocument and simplifies its markup first.
 * GetDocumentContent then returns the main part's XML. CreateDocument instead rewrites that XML
 * with text values, swaps image bytes in matching drawings and returns the stream. That stream is
 * kept in _stream and released by Dispose, so it is usable only until the service is disposed.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using OpenXmlPowerTools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    public class WordTemplateService : IDisposable
    {
        private readonly byte[] _templateByteArray;
        private MemoryStream _stream;

        public WordTemplateService(byte[] templateByteArray)
        {
            _templateByteArray = templateByteArray;
        }

        public string GetDocumentContent()
        {
            if (_templateByteArray == null)
            {
                throw new ArgumentNullException(nameof(_templateByteArray));
            }
            // The template is copied into this stream, so the simplification done here never
            // changes _templateByteArray.
            using (MemoryStream stream = new MemoryStream())
            {
                stream.Write(_templateByteArray, 0, _templateByteArray.Length);

                using (var wordDoc = WordprocessingDocument.Open(stream, true))
                {
                    SimplifyMarkup(wordDoc);
                    using (StreamReader reader = new StreamReader(wordDoc.MainDocumentPart.GetStream()))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
        }

        /// <summary>
        /// Text placeholders are plain string replacements on the main part's XML (values XML-escaped),
        /// applied in the given order, so an earlier value can hold a later template.
        /// </summary>
        public MemoryStream CreateDocument(IEnumerable<TextPlaceholder> textPlaceholders = null, IEnumerable<ImagePlaceholder> imagePlaceholders = null)
        {
            if (_templateByteArray == null)
            {
                throw new ArgumentNullException(nameof(_templateByteArray));
            }
            // The stream outlives the using block below. Disposing the document there writes the
            // edits into the stream, which is then returned to the caller.
            _stream = new MemoryStream();
            _stream.Write(_templateByteArray, 0, _templateByteArray.Length);

            using (var wordDoc = WordprocessingDocument.Open(_stream, true))
            {
                string docText;
                // Proofing marks are stripped before reading, since they can sit inside a
                // placeholder's text in the XML and stop the string match.
                SimplifyMarkup(wordDoc);
                using (StreamReader reader = new StreamReader(wordDoc.MainDocumentPart.GetStream()))
                {
                    docText = reader.ReadToEnd();
                }
                // FileMode.Create empties the part, so the text had to be read in full above
                // before this writer opens.
                using (StreamWriter writer = new StreamWriter(wordDoc.MainDocumentPart.GetStream(FileMode.Create)))
                {
                    // SecurityElement.Escape turns "A & B" into "A &amp; B" so the value stays
                    // valid XML. A null value comes back null, and the template is then removed
                    // from the text.
                    textPlaceholders?.ForEach(item => docText = docText.Replace(item.Template, System.Security.SecurityElement.Escape(item.Value), StringComparison.CurrentCultureIgnoreCase));
                    writer.Write(docText);
                }

                // Images are handled after the text writer is closed. Each placeholder scans every
                // drawing, so all drawings with a matching name get its bytes.
                imagePlaceholders?.ForEach(item => ReplaceImage(wordDoc, item));
            }

            return _stream;
        }

        private void SimplifyMarkup(WordprocessingDocument wordDoc)
        {
            var simplifyMarkupSettings = new SimplifyMarkupSettings { RemoveProof = true };
            MarkupSimplifier.SimplifyMarkup(wordDoc, simplifyMarkupSettings);
        }


        private void ReplaceImage(WordprocessingDocument document, ImagePlaceholder replaceImage)
        {
            foreach (var drawing in document.MainDocumentPart.Document.Descendants<Drawing>().ToList())
            {
                var docProperties = drawing.Descendants<DocumentFormat.OpenXml.Drawing.Wordprocessing.DocProperties>().FirstOrDefault();
                // A drawing is named by its description whenever one is set, even an empty one;
                // otherwise it is named by its picture's non-visual name.
                if (docProperties?.Description == null)
                {
                    var nonVisualDrawingProperties = drawing.Descendants<DocumentFormat.OpenXml.Drawing.Pictures.NonVisualDrawingProperties>().FirstOrDefault();
                    if (!IsTemplateImage(nonVisualDrawingProperties?.Name, replaceImage.TemplateName)) continue;
                }
                else
                {
                    if (!IsTemplateImage(docProperties.Description, replaceImage.TemplateName)) continue;
                }

                var blip = drawing.Descendants<DocumentFormat.OpenXml.Drawing.Blip>().FirstOrDefault();
                // Drawings without an embedded picture reference have nothing to overwrite and are
                // skipped.
                if (blip == null) continue;
                
                {
                    // The part's content is replaced by the new bytes, and the
                    // part keeps its original content type.
                    using (BinaryWriter binWriter = new BinaryWriter(document.MainDocumentPart.GetPartById(blip.Embed).GetStream(FileMode.Create)))
                    {
                        binWriter.Write(replaceImage.ImageByteArray);
                    }
                }
            }
        }

        private bool IsTemplateImage(string imageName, string templateName)
        {
            if (imageName == null) return false;
            // The directory and extension are dropped and only the image name is lowercased. For
            // example, "img/Logo.PNG" becomes "logo", which matches "logo" but never "Logo".
            return Path.GetFileNameWithoutExtension(Path.GetFileName(imageName)).ToLower() == templateName;
        }

        public void Dispose()
        {
            // Also closes the stream handed out by CreateDocument.
            _stream?.Dispose();
        }

        /// <summary>
        /// Template is the literal text to find; Value is escaped before it is inserted.
        /// </summary>
        public class TextPlaceholder
        {
            public TextPlaceholder(string template, string value)
            {
                Template = template;
                Value = value;
            }

            public string Template { get; set; }
            public string Value { get; set; }
        }

        /// <summary>
        /// TemplateName is compared against lowercased image names, and ImageByteArray becomes the
        /// picture part's new content.
        /// </summary>
        public class ImagePlaceholder
        {
            public ImagePlaceholder(string templateName, byte[] imageByteArray)
            {
                TemplateName = templateName;
                ImageByteArray = imageByteArray;
            }

            public string TemplateName { get; set; }
            public byte[] ImageByteArray { get; set; }
        }
    }
}
