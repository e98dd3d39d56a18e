using System;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// This is the basic structure of the popup that has to be displayed on the screen
    /// </summary>
    public interface IPopupModel
    {
        /// <summary>
        /// Triggers when a popup is closed
        /// </summary>
        event EventHandler<PopupClosedEventArgs> Closed;

        /// <summary>
        /// Gets or sets a value indicating whether [is full window mode].
        /// </summary>
        /// <value><c>true</c> if [is full window mode]; otherwise, <c>false</c>.</value>
        bool IsFullWindowMode { get; set; }

        /// <summary>
        /// Closes the popup
        /// </summary>
        /// <param name="results">Popup Result</param>
        void Close(PopupResults results = PopupResults.Close);
    }
}
