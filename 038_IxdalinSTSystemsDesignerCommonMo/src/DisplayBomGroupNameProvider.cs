using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    /// <summary>
    /// Provides <see cref="IDisplayNameProvider"/> for Bom Grouping
    /// </summary>
    public class DisplayBomGroupNameProvider : IDisplayNameProvider
    {
        /// <summary>
        /// The group text is computed on every call, so it follows the node's current values for
        /// the given language.
        /// </summary>
        private readonly BomPropertyGroupDescription _bomPropertyGroupDescription;
        private readonly Node _node;

        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayBomGroupNameProvider"/> class.
        /// </summary>
        /// <param name="bomPropertyGroupDescription">The bom property group instance</param>
        /// <param name="node">The node</param>
        public DisplayBomGroupNameProvider(BomPropertyGroupDescription bomPropertyGroupDescription, Node node)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            this._bomPropertyGroupDescription = bomPropertyGroupDescription;
            this._node = node;
            // Both services come from the node's runtime context, so the provider follows that
            // context rather than any injected instance.
            this.LanguageService = this._node.RuntimeContext.LanguageService;
            this.LocalizationService = this._node.RuntimeContext.LocalizationService;
        }

        /// <summary>
        /// Gets the language service.
        /// </summary>
        /// <value>
        /// The language service.
        /// </value>
        public ILanguageService LanguageService { get; }

        /// <summary>
        /// Gets the localization service.
        /// </summary>
        /// <value>
        /// The localization service.
        /// </value>
        public ILocalizationService LocalizationService { get; }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        /// <returns>Display name based on system language.</returns>
        public string DisplayName => this.GetDisplayName(this.LanguageService.SystemLanguage.Key);

        /// <summary>
        /// Gets the display name by the given language code.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <returns>Display name based on given language.</returns>
        public string GetDisplayName(string language)
        {
            // The group description must be non-null; the constructor checks only the node.
            return this._bomPropertyGroupDescription.GetGroup(this._node, language);
        }
    }
}
