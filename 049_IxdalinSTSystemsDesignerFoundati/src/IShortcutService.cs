namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Interface to abstract all the shortcuts
    /// </summary>
    public interface IShortcutService
    {
        /// <summary>
        /// Method to clear the current context.
        /// </summary>
        void ClearContext();

        /// <summary>
        /// Method to change the current context
        /// The share does not support multiple context
        /// </summary>
        /// <param name="context">context name</param>
        /// <returns>returns true if the context is changed else false</returns>
        bool TryUpdateContext(string context);

        /// <summary>
        /// Method to find a shortcut and execute the command that is affiliated with it
        /// </summary>
        /// <remarks>
        /// This method must be invoked at the starting of the window key_up event
        /// </remarks>
        /// <param name="shortcut">string which identifies the shortcut.</param>
        void ProcessShortcut(string shortcut);
    }
}
