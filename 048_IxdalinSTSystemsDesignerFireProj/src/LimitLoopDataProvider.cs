namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    #region

    using System.Linq;
    using Ixdalin.ST.SystemsDesigner.Common.Model;
    using global::Ixdalin.ST.SystemsDesigner.Foundation;

    #endregion

    /// <summary>
    /// The loop limit provider
    /// </summary>
    public class LimitLoopDataProvider
    {
        #region Constants and Fields

        private const int InitialValue = -1;

        private readonly int _productLoopLimitationsAttributeId;

        private readonly IModelHelper _modelHelper;

        private int _maxLoopElements;

        private Node _cachedLoop;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LimitLoopDataProvider"/> class.
        /// </summary>
        public LimitLoopDataProvider(IModelHelper modelHelper)
        {
            ArgumentChecker.ThrowIfNullFast(modelHelper);
            this._modelHelper = modelHelper;
            this._productLoopLimitationsAttributeId = modelHelper.
                GetAttributeId(FireModelDefinitions.ProductLoopLimitationsAttribute);

            // A value of -1 marks "not yet computed", so the first call triggers the lookup.
            this._maxLoopElements = InitialValue;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the maximum loop elements.
        /// </summary>
        /// <param name="loop">The loop.</param>
        /// <returns>The maximum number of loop elements.</returns>
        public int GetMaxLoopElements(Node loop)
        {
            // The result is cached for the last loop looked up, so a different loop triggers a new
            // lookup.
            if (this._maxLoopElements == LimitLoopDataProvider.InitialValue || !ReferenceEquals(this._cachedLoop, loop))
            {
                this.GetLoopLimitations(loop);
                this._cachedLoop = loop;
            }

            return this._maxLoopElements;
        }

        #endregion

        #region Methods

        private void GetLoopLimitations(Node loop)
        {
            // Takes the first child whose product carries the loop limitation attribute. First
            // throws if no child has it, so the loop must hold at least one such device.
            this._modelHelper.GetChildren(loop).First(
                node => node.ProductInfo.Attributes.TryGet(this._productLoopLimitationsAttributeId, out int _)).
                ProductInfo.Attributes.TryGet(this._productLoopLimitationsAttributeId, out int maxLoopElements);

            this._maxLoopElements = maxLoopElements;
        }

        #endregion
    }
}
