namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <inheritdoc />
    /// <summary>
    /// Proxy command for battery parameters.
    /// </summary>
    internal class ShowPanelBatteryConverter : ShowParametersBaseConverter
    {
        /// <summary>
        /// Gets the properties category.
        /// </summary>
        protected override string PropertiesCategory => "BatteryParameters";
    }
}
