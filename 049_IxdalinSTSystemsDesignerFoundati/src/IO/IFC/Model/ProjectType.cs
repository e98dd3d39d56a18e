namespace Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model
{
    /// <summary>
    /// Project kinds that can be read or written.
    /// </summary>
    public enum ProjectType
    {
        IFC,
        Default
    }
}
