/*
 * Declares a progress-tracking contract that takes a total item count at start, processed-item
 * increments and a success flag at completion, with events for start, change, completion and
 * cancellation requests.
 */
using System;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IProgressReporter
    {
        event EventHandler ProgressStarted;

        event EventHandler ProgressChanged;

        event System.EventHandler<Ixdalin.ST.SystemsDesigner.Foundation.EventArgs<bool>> ProgressCompleted;

        event EventHandler CancellationRequested;

        long AllItemsCount { get; }

        long ProcessedItemsCount { get; }

        int Percentage { get; }

        bool IsCancellationRequested { get; }

        string OperationDescription { get; }

        bool RequestCancellation();

        void Start(long allItemsCount);

        /// <summary>
        /// With no argument this reports one item; pass a larger count to report a batch in one
        /// call.
        /// </summary>
        void ItemsProcessed(long newProcessedItemsCount = 1L);

        void Complete(bool success);
    }
}
