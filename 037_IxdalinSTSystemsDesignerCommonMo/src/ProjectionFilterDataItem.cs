namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// One value offered in the filter of a projection column; checked values are shown.
    /// </summary>
    public class ProjectionFilterDataItem
    {
        public object Value { get; set; }

        public string DisplayName { get; set; }

        public bool IsChecked { get; set; }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
