namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp.Tests
{
    /// <summary>
    /// Test double of the parts the project domain module (Fire projects) hands to the model
    /// runtime: the product selector factory, here always the model's default selector.
    /// </summary>
    internal sealed class DefaultProductSelectors : IProductSelectorsFactory
    {
        public IProductSelector Create(string selectorType, IProductFilter filter) => new DefaultProductSelector();
    }
}
