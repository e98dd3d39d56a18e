using System.Windows.Input;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Interface to abstract all page shortcurts
    /// </summary>
    public interface IPageShortcutHandler
    {
        /// <summary>
        /// Gets the context of the current page
        /// </summary>
        string Context { get; }

        /// <summary>
        /// Method to assign command to the corresponding shortcut
        /// </summary>
        /// <param name="shortcut">shortcut key ("CTRL+A");</param>
        /// <param name="command">command containing the corresponding shortcut</param>
        void SetCommandBinding(string shortcut, ICommand command);

        /// <summary>
        /// Ensures shortcut to be processed based on the context of the current page
        /// </summary>
        /// <param name="shortcut">shortcut key</param>
        void ProcessShortcut(string shortcut);
    }
}
