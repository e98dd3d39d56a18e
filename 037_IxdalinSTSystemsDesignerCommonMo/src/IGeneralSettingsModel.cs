namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// General settings model for common settings.
    /// </summary>
    public interface IGeneralSettingsModel
    {
        /// <summary>
        /// Gets a value indicating whether animations are enabled.
        /// </summary>
        bool IsAddAnimationEnabled { get; }

        /// <summary>
        /// Gets a value that indicates how the node name of the selector content is aligned.
        /// </summary>
        ContentAlignment SelectorAlignment { get; }
    }
}
