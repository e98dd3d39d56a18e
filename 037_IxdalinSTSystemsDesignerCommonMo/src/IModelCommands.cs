namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// Common commands for drawing and tree data model.
    /// </summary>
    public interface IModelCommands
    {
        /// <summary>
        /// Undo command.
        /// </summary>
        IModelCommand Undo { get; }

        /// <summary>
        /// Redo command.
        /// </summary>
        IModelCommand Redo { get; }
    }
}
