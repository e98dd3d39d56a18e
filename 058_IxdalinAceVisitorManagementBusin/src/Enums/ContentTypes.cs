namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums
{
    /// <summary>
    /// MIME type strings for the document formats the service returns; values must match what
    /// clients expect exactly.
    /// </summary>
    public static class ContentTypes
    {
        /// <summary>
        /// Web page format (.html)
        /// </summary>
        public const string Html = "text/html";

        /// <summary>
        /// Unstructured content (e.g. office documents) format (.docx)
        /// </summary>
        public const string Docx = "application/vnd.openxmlformats-officedocument.wordprocessingml.document";
    }
}
