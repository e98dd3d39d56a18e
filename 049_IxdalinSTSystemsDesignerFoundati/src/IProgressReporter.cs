using System;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Handles the progress operate
    /// </summary>
    public interface IProgressReporter
    {
        /// <summary>
        /// This event shows the progress while starting an operation
        /// </summary>
        event EventHandler ProgressStarted;

        /// <summary>
        /// This event shows the progress while change in the status of the operation
        /// </summary>
        event EventHandler ProgressChanged;

        /// <summary>
        /// This event shows the progress at the end of an operation
        /// </summary>
        event EventHandler<EventArgs<bool>> ProgressCompleted;

        /// <summary>
        /// This event shows the progress while requesting to cancel an operation
        /// </summary>
        event EventHandler CancellationRequested;

        /// <summary>
        /// Gets all size of the items to be processed.
        /// </summary>
        long AllItemsCount { get; }

        /// <summary>
        /// Gets the current processed items count.
        /// </summary>
        long ProcessedItemsCount { get; }

        /// <summary>
        /// Gets the Current Percentage of the operation.
        /// </summary>
        int Percentage { get; }

        /// <summary>
        /// Gets a value indicating whether cancellation has requested to the operation.
        /// </summary>
        bool IsCancellationRequested { get; }

        /// <summary>
        /// Gets or sets the message to be shown while doing an operation
        /// </summary>
        string OperationDescription { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this operation is by irregular way
        /// </summary>
        bool IsIndeterminate { get; set; }

        /// <summary>
        /// Requests the cancellation of the operation
        /// </summary>
        /// <returns>
        /// Obtains the operation whether it is still going
        /// </returns>
        bool RequestCancellation();

        /// <summary>
        /// Method to Start the progress reporting process.
        /// </summary>
        /// <param name="allItemsCount">Total count of the items to be reported</param>
        void Start(long allItemsCount);

        /// <summary>
        /// Method for reporting the total number of items that are processed.
        /// </summary>
        /// <param name="newProcessedItemsCount">item that is proceesed</param>
        void ItemsProcessed(long newProcessedItemsCount = 1);

        /// <summary>
        /// Method to complete the whole operation.
        /// </summary>
        /// <param name="success">Status of the operation</param>
        void Complete(bool success);
    }
}
