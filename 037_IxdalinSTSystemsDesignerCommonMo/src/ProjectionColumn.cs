namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// A column of the data projection grid.
    /// </summary>
    public abstract class ProjectionColumn
    {
        public IDataProjectionService Service { get; set; }

        public abstract string DisplayName { get; }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
