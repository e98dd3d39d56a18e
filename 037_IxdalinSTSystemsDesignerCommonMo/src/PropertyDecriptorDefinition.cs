namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// A property as a product lists it: its definition, its templates, its group and view.
    /// </summary>
    public class PropertyDecriptorDefinition
    {
        public PropertyDefinition Definition { get; set; }

        public PropertyTemplateDefinition TemplateDefinition { get; set; }

        public PropertyGroupInfo GroupInfo { get; set; }

        public string View { get; set; }

        public bool IsReadOnly => Definition == null || Definition.IsReadOnly;

        public override string ToString()
        {
            return Definition?.PropertyId;
        }
    }
}
