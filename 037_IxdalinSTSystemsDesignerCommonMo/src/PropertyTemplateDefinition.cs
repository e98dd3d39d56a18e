namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// Names the views (templates) that show and edit a property: in the selector, in the list
    /// (mass editor), in output and in the data projection grid, with its possible values.
    /// </summary>
    public class PropertyTemplateDefinition
    {
        public PropertyTemplateDefinition(
            string propertyId,
            string selectorTemplate = null,
            string location = null,
            string listTemplate = null,
            string outputTemplate = null,
            IPossibleValuesProvider possibleValuesProvider = null,
            string tooltip = null)
        {
            PropertyId = propertyId;
            SelectorTemplate = selectorTemplate;
            Location = location;
            ListTemplate = listTemplate;
            OutputTemplate = outputTemplate;
            PossibleValuesProvider = possibleValuesProvider;
            Tooltip = tooltip;
        }

        public string PropertyId { get; }

        public string SelectorTemplate { get; }

        public string Location { get; }

        public string ListTemplate { get; }

        public string OutputTemplate { get; }

        public IPossibleValuesProvider PossibleValuesProvider { get; }

        public string Tooltip { get; }

        /// <summary>
        /// Gets or sets the localized rule that decides in which countries the property is offered.
        /// </summary>
        public string Rule { get; set; }

        public string DataProjectionTemplate { get; private set; }

        public int DataProjectionWidth { get; private set; }

        /// <summary>
        /// Gets the template that shows the value when it cannot be edited.
        /// </summary>
        public string ReadOnlyTemplate => "MassEditorDisplayValue";

        public PropertyTemplateDefinition WithProjection(string template, int width = 140)
        {
            DataProjectionTemplate = template;
            DataProjectionWidth = width;
            return this;
        }
    }
}
