namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting 
{ 
    /// <summary> 
    /// Indicates if a device is assigned to a panel or a loop 
    /// </summary> 
    public enum DeviceAssignment 
    { 
        /// <summary>
        /// Members rely on default numbering from 0, so reordering them changes the stored values.
        /// </summary>
        IsUnassigned, 
        IsAssignedToLoop, 
        IsAssignedToPanel, 
        IsAssignedToPanelAndLoop 
    } 
}
