namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums
{
    /// <summary>
    /// Kinds of printable document templates; no explicit values, so appending keeps existing
    /// numbers stable.
    /// </summary>
    public enum DocumentTemplateTypeEnum
    {
        /// <summary>
        /// Visitor pass.
        /// </summary>
        VisitorPass,

        /// <summary>
        /// Visitor badge.
        /// </summary>
        VisitorBadge
    }
}
