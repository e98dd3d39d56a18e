namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp
{
    /// <summary>
    /// The configuration source read from the application's appsettings.json file.
    /// </summary>
    public interface IConfigurationFile : IConfigurationProvider
    {
    }
}
