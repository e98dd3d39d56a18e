namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <inheritdoc />
    /// <summary>
    /// Proxy command for panel parameters.
    /// </summary>
    internal class ShowPanelParametersConverter : ShowParametersBaseConverter
    {
        /// <summary>
        /// Gets the properties category.
        /// </summary>
        protected override string PropertiesCategory => "PanelParameters";
    }
}
