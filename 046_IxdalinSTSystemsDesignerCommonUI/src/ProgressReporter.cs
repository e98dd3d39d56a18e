using System;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.UI
{
    /// <summary>
    /// Counts processed items of one operation and tells listeners when it starts, moves on,
    /// completes or is asked to cancel.
    /// </summary>
    public class ProgressReporter : IProgressReporter
    {
        private long _processedItemsCount;

        public ProgressReporter(string operationDescription)
        {
            OperationDescription = operationDescription;
        }

        public event EventHandler ProgressStarted;

        public event EventHandler ProgressChanged;

        public event EventHandler<EventArgs<bool>> ProgressCompleted;

        public event EventHandler CancellationRequested;

        public long AllItemsCount { get; private set; }

        public long ProcessedItemsCount => _processedItemsCount;

        public virtual int Percentage => AllItemsCount <= 0 ? 0 : (int)Math.Min(100, _processedItemsCount * 100 / AllItemsCount);

        public bool IsCancellationRequested { get; private set; }

        public string OperationDescription { get; set; }

        public bool IsIndeterminate { get; set; }

        public bool RequestCancellation()
        {
            IsCancellationRequested = true;
            CancellationRequested?.Invoke(this, EventArgs.Empty);
            return true;
        }

        public void Start(long allItemsCount)
        {
            AllItemsCount = allItemsCount;
            _processedItemsCount = 0;
            IsCancellationRequested = false;
            ProgressStarted?.Invoke(this, EventArgs.Empty);
        }

        public void ItemsProcessed(long newProcessedItemsCount = 1)
        {
            _processedItemsCount += newProcessedItemsCount;
            OnProgressChanged();
        }

        public void Complete(bool success)
        {
            ProgressCompleted?.Invoke(this, new EventArgs<bool>(success));
        }

        protected void OnProgressChanged()
        {
            ProgressChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
