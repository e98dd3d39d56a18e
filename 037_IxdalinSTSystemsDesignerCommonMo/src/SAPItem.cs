namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// The SAP material number and description of a product.
    /// </summary>
    public class SAPItem
    {
        public string Number { get; set; }

        public string Description { get; set; }
    }
}
