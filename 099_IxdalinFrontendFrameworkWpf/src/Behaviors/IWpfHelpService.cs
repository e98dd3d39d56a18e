namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    /// <summary>
    /// The help port offers the possibility of direct access to the associated help for WPF controls.
    /// </summary>
    public interface IWpfHelpService
    {
        /// <summary>
        /// Opens the help that belongs to the given help identifier.
        /// </summary>
        void ShowHelp(string helpId);
    }
}
