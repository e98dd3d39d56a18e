namespace Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model
{
    /// <summary>
    /// Project kinds that can be read or written.
    /// </summary>
    public enum ProjectType
    {
        IFC,
        Default,

        /// <summary>
        /// A fire detection project, kept as an IFC file.
        /// </summary>
        FireDetection,

        /// <summary>
        /// The project kind that external callers save; the same as FireDetection.
        /// </summary>
        Project = FireDetection
    }
}
