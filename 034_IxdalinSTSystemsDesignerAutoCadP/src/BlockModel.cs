namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain
{
    /// <summary>
    /// Represents the System DeviceModel that is associated with an Autocad Block
    /// </summary>
    public class BlockModel
    {
        /// <summary>
        /// Gets or sets the Autocad BlockModel ObjectId
        /// </summary>
        public long ObjectId { get; set; }
        
        /// <summary>
        /// Gets or sets the System BlockModel name
        /// </summary>
        public string Name { get; set; }
        
        /// <summary>
        /// Gets or sets the System BlockModel Identification
        /// </summary>
        public int? ProductId { get; set; }
    }
}
