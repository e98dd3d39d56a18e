using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp
{

    /// <summary>
    /// Handles the popup model and contents.
    /// </summary>
    public class PopupManager : IPopupManager
    {
        private readonly IPopupModelProvider _modelProvider;
        private readonly ObservableCollection<IPopupModel> _popupsCollection = new ObservableCollection<IPopupModel>();

        /// <summary>
        /// Initializes a new instance of the <see cref="PopupManager"/> class.
        /// </summary>
        /// <param name="modelProvider">The provider creating instances of type <see cref="IPopupModel"/>.</param>
        public PopupManager(IPopupModelProvider modelProvider)
        {
            _modelProvider = modelProvider;
        }

        /// <summary>
        /// Gets the popups collection.
        /// </summary>
        public ObservableCollection<IPopupModel> PopupsCollection
        {
            get { return _popupsCollection; }
        }

        /// <summary>
        /// Show the popup.
        /// </summary>
        /// <param name="content">The user's UI content </param>
        /// <param name="closable">Optional parameter, sets whether the popup can be closed by clicking outside. The default value is <c>true</c></param>
        public IPopupModel Show(object content, bool closable = true)
        {
            var popup = _modelProvider.Create(content, closable);
            ShowInternal(popup);
            return popup;
        }

        public async Task<PopupResults> ShowDialog(IPopupModel popup)
        {
            ShowInternal(popup);
            return await GetPopupResultWaiter(popup);
        }

        private void ShowInternal(IPopupModel popup)
        {
            // The handler is attached before the popup is added, so closing it always removes it
            // from the collection.
            popup.Closed += OnPopupClosed;

            // Only one popup is shown at a time; showing another closes the current one.
            if (PopupsCollection.Any())
            {
                var toClose = PopupsCollection.First();
                PopupsCollection.Remove(toClose);

                // The displaced popup is closed, so a ShowDialog waiting on it finishes with Close.
                toClose.Close();
            }

            PopupsCollection.Add(popup);
        }

        /// <summary>
        /// Called when the popup is closed.
        /// </summary>
        private void OnPopupClosed(object sender, EventArgs e)
        {
            // The sender must be an IPopupModel, otherwise the next line throws.
            var popupModel = sender as IPopupModel;

            popupModel.Closed -= OnPopupClosed;
            PopupsCollection.Remove(popupModel);
        }

        /// <summary>
        /// Turns the popup's Closed event into a task that completes with the close results.
        /// </summary>
        private async Task<PopupResults> GetPopupResultWaiter(IPopupModel popup)
        {
            var taskCompletionSource = new TaskCompletionSource<PopupResults>();
            EventHandler<PopupClosedEventArgs> onClosed = (s, e) =>
            {
                // SetResult throws if Closed is raised a second time before the handler is
                // detached.
                taskCompletionSource.SetResult(e.Results);
            };
            popup.Closed += onClosed;
            var results = await taskCompletionSource.Task;
            popup.Closed -= onClosed;
            return results;
        }

    }
}
