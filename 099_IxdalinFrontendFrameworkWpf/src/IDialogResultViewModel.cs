namespace Ixdalin.Frontend.Framework.Wpf
{
    /// <summary>
    ///     Dialog Result View Model
    /// </summary>
    public interface IDialogResultViewModel
    {
        /// <summary>
        /// Null means no result was chosen.
        /// </summary>
        bool? DialogResult { get; }
    }
}
