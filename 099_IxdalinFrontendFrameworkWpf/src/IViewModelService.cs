namespace Ixdalin.Frontend.Framework.Wpf
{
    using System;

    /// <summary>
    /// Provides service functions which are needed for communication between the model and viewmodel.
    /// </summary>
    public interface IViewModelService
    {
        #region ModelValueChanged event

        /// <summary>
        /// Subscribers receive the changed property name through the event arguments.
        /// </summary>
        event EventHandler<ModelValueChangedEventArgs> ModelValueChanged;

        /// <summary>
        /// Raises the model value changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="propertyName">Changed value.</param>
        void RaiseModelValueChanged(object sender, string propertyName);

        #endregion ModelValueChanged event

        #region AcceptChanges event

        /// <summary>
        /// Raised to tell subscribers to keep the current edits; it carries no data beyond the
        /// sender.
        /// </summary>
        event EventHandler AcceptChanges;

        /// <summary>
        /// Raises the accept changes.
        /// </summary>
        /// <param name="sender">The sender.</param>
        void RaiseAcceptChanges(object sender);

        #endregion AcceptChanges event

        #region UpdateModelAndRejectInvalidChanges Event

        /// <summary>
        /// Raised to ask subscribers to push edits into the model and drop the ones that fail
        /// validation.
        /// </summary>
        event EventHandler UpdateModelAndRejectInvalidChanges;

        /// <summary>
        /// Raises the update model and reject invalid changes.
        /// </summary>
        /// <param name="sender">The sender.</param>
        void RaiseUpdateModelAndRejectInvalidChanges(object sender);

        #endregion UpdateModelAndRejectInvalidChanges Event

        #region RejectChanges Event

        /// <summary>
        /// Raised to tell subscribers to discard pending edits; only the sender is passed.
        /// </summary>
        event EventHandler RejectChanges;

        /// <summary>
        /// Raises the reject changes.
        /// </summary>
        /// <param name="sender">The sender.</param>
        void RaiseRejectChanges(object sender);

        #endregion RejectChanges Event
    }
}
