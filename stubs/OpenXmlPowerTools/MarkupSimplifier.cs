// Stand-in for OpenXmlPowerTools (not served): the markup simplifier that the Word template service runs on a
// template before replacing its placeholders. Only the setting that its caller uses (RemoveProof) is here;
// the work is done with DocumentFormat.OpenXml.
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace OpenXmlPowerTools
{
    public class SimplifyMarkupSettings
    {
        /// <summary>Remove the spelling and grammar marks (w:proofErr), which split a text into several runs.</summary>
        public bool RemoveProof { get; set; }
    }

    public static class MarkupSimplifier
    {
        public static void SimplifyMarkup(WordprocessingDocument doc, SimplifyMarkupSettings settings)
        {
            var document = doc.MainDocumentPart?.Document;
            if (document == null || settings == null)
                return;
            if (settings.RemoveProof)
            {
                foreach (var proofError in document.Descendants<ProofError>().ToList())
                    proofError.Remove();
            }
            document.Save();
        }
    }
}
