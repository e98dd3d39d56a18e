namespace Ixdalin.Frontend.Framework.Wpf
{
    using System;

    /// <summary>
    /// Provides service functions which are needed for communication between the model and viewmodel.
    /// </summary>
    public class ViewModelService : IViewModelService
    {
        #region ModelValueChanged event

        /// <summary>
        /// Handlers run synchronously on the thread that calls the raise method, in subscription
        /// order.
        /// </summary>
        public event EventHandler<ModelValueChangedEventArgs> ModelValueChanged;

        /// <summary>
        /// Raises the model value changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="propertyName">Changed value.</param>
        public void RaiseModelValueChanged(object sender, string propertyName)
        {
            // The null-conditional call reads the delegate once, so raising with no subscribers
            // does nothing, and a handler removed at the same moment cannot cause a null call.
            this.ModelValueChanged?.Invoke(sender, new ModelValueChangedEventArgs(propertyName));
        }

        #endregion ModelValueChanged event

        #region AcceptChanges event

        public event EventHandler AcceptChanges;

        /// <summary>
        /// Raises the accept changes.
        /// </summary>
        /// <param name="sender">The sender.</param>
        public void RaiseAcceptChanges(object sender)
        {
            // A new empty EventArgs is created on every raise, so handlers learn only the sender.
            this.AcceptChanges?.Invoke(sender, new EventArgs());
        }

        #endregion AcceptChanges event

        #region UpdateModelAndRejectInvalidChanges Event

        public event EventHandler UpdateModelAndRejectInvalidChanges;

        /// <summary>
        /// Raises the update model and reject invalid changes.
        /// </summary>
        /// <param name="sender">The sender.</param>
        public void RaiseUpdateModelAndRejectInvalidChanges(object sender)
        {
            // Raised the same way as the other events: no subscribers means nothing happens.
            this.UpdateModelAndRejectInvalidChanges?.Invoke(sender, new EventArgs());
        }

        #endregion UpdateModelAndRejectInvalidChanges Event

        #region RejectChanges Event

        public event EventHandler RejectChanges;

        /// <summary>
        /// Raises the reject changes.
        /// </summary>
        /// <param name="sender">The sender.</param>
        public void RaiseRejectChanges(object sender)
        {
            // Handlers receive only the sender; there is no payload describing which changes to
            // discard.
            this.RejectChanges?.Invoke(sender, new EventArgs());
        }

        #endregion RejectChanges Event
    }
}
