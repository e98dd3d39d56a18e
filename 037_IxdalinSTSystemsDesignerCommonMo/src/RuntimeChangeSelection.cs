namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// The selection changed from OldState to NewState.
    /// </summary>
    public class RuntimeChangeSelection : RuntimeChange
    {
        public RuntimeChangeSelection(RuntimeChangeSelectionState oldState, RuntimeChangeSelectionState newState)
            : base(newState?.InputNode)
        {
            OldState = oldState;
            NewState = newState;
        }

        public RuntimeChangeSelectionState OldState { get; }

        public RuntimeChangeSelectionState NewState { get; }
    }
}
