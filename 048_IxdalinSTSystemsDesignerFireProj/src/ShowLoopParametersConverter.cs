namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <inheritdoc />
    /// <summary>
    /// Proxy command for loop parameters.
    /// </summary>
    internal class ShowLoopParametersConverter : ShowParametersBaseConverter
    {
        /// <summary>
        /// Gets the properties category.
        /// </summary>
        /// <value>The properties category.</value>
        protected override string PropertiesCategory => "LoopParameters";
    }
}
