namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain
{
    /// <summary>
    /// Represents a Taxonomy from a System Product
    /// </summary>
    public class Taxonomy
    {
        /// <summary>
        /// The Id fields are keys for matching and the Display fields are labels for the UI.
        /// </summary>
        public string AspectId { get; set; }
        public string AspectDisplay { get; set; }
        public string ValueId { get; set; }
        public string ValueDisplay { get; set; }
    }
}
