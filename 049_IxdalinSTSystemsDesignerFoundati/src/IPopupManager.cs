using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// provides a api to manage all the popup objects
    /// </summary>
    public interface IPopupManager
    {
        /// <summary>
        /// Gets the PopupsCollection.
        /// </summary>
        ObservableCollection<IPopupModel> PopupsCollection { get; }

        /// <summary>
        /// Action to show a normal popup
        /// </summary>
        /// <param name="content">content of the popup</param>
        /// <param name="closable">indicates whether the popup is closable by user action</param>
        /// <returns>returns the popup object created</returns>
        IPopupModel Show(object content, bool closable = true);

        /// <summary>
        /// Action to show a popup as dialog
        /// </summary>
        /// <param name="popup">Popup content to be shown as dialog</param>
        /// <returns>Returns a task on the popup closed action</returns>
        Task<PopupResults> ShowDialog(IPopupModel popup);
    }
}
