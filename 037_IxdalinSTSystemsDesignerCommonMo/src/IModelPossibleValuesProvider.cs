namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// The possible values (and defaults) of properties as the product data defines them.
    /// </summary>
    public interface IModelPossibleValuesProvider : IPossibleValuesProvider
    {
    }
}
