namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// The group a property is shown in.
    /// </summary>
    public class PropertyGroupInfo
    {
        public string GroupClass { get; set; }

        public string GroupId { get; set; }

        public IDisplayNameProvider DisplayNameProvider { get; set; }

        public bool IsExpandable { get; set; }

        public int Order { get; set; }
    }
}
