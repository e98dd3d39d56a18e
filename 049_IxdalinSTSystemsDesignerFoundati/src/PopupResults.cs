using System;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Defines the different types of responses from a popup window.
    /// </summary>
    [Flags]
    public enum PopupResults
    {
        /// <summary>
        /// Just a close button.
        /// </summary>
        Close = 0,

        /// <summary>
        /// yes
        /// </summary>
        Yes = 1,

        /// <summary>
        /// No
        /// </summary>
        No = 2,

        /// <summary>
        /// cancel
        /// </summary>
        Cancel = 4,

        /// <summary>
        /// don't show
        /// </summary>
        DontShow = 8,

        /// <summary>
        /// Yes and Don't show
        /// </summary>
        YesDontShow = Yes | DontShow,

        /// <summary>
        /// No and Don't show
        /// </summary>
        NoDontShow = No | DontShow,

        /// <summary>
        /// Save button
        /// </summary>
        Save = 16,

        /// <summary>
        /// Don't save button
        /// </summary>
        DontSave = 32,

        /// <summary>
        /// Save and Don't show results
        /// </summary>
        SaveDontShow = Save | DontShow,

        /// <summary>
        /// Don't Save and Don't show
        /// </summary>
        DontSaveDontShow = DontSave | DontShow,
       

        /// <summary>
        ///  show ok
        /// </summary>
        Ok = 64,

        /// <summary>
        /// Continue button
        /// </summary>
        Continue = 128,
    }
}
