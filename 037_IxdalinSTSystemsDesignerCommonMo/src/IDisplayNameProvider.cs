namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// Provides a display name.
    /// </summary>
    public interface IDisplayNameProvider
    {
        /// <summary>
        /// Supplies the current language used to localise DisplayName.
        /// </summary>
        ILanguageService LanguageService { get; }

        ILocalizationService LocalizationService { get; }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        /// <value>
        /// The display name.
        /// </value>
        string DisplayName { get; }

        /// <summary>
        /// Display name for an explicit language, independent of the current one.
        /// </summary>
        string GetDisplayName(string language);
    }
}
