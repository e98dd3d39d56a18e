namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain
{
    /// <summary>
    /// Represents the attributes of a System BlockModel
    /// </summary>
    public static class BlockAttributes
    {
        /// <summary>
        /// Contains the attributes names of the given BlockModel
        /// </summary>
        public static string[] AttributesToDefineSSDBlock => new[] { ProductId, Loop, Panel, Element };

        /// <summary>
        /// Represents an attribute used to identify the SSD Product that the given System BlockModel is. Used to Associate which ACAD Block is a SSD Block
        /// </summary>
        public static readonly string ProductId = "SSD_ID"; // Do not change this value, it's used to read the products from autocad database
        /// <summary>
        /// These keys are matched by exact string against block attribute tags already stored in
        /// drawings, so renaming one stops existing drawings from being read as SSD blocks.
        /// </summary>
        public static readonly string Product = "SSD_PRODUCT"; // Do not change this value, it's used to read the products from autocad database
        public static readonly string OrderingNumber = "SSD_ORDERINGNUMBER"; // Do not change this value, it's used to read the products from autocad database
        /// <summary>
        /// Loop, Panel and Element are part of AttributesToDefineSSDBlock along with ProductId,
        /// while Product, OrderingNumber and Description are not.
        /// </summary>
        public static readonly string Loop = "SSD_LOOP"; // Do not change this value, it's used to read the products from autocad database
        public static readonly string Panel = "SSD_PANEL"; // Do not change this value, it's used to read the products from autocad database
        public static readonly string Element = "SSD_ELEMENT"; // Do not change this value, it's used to read the products from autocad database
        public static readonly string Description = "SSD_DESCRIPTION"; // Do not change this value, it's used to read the products from autocad database
    }
}
