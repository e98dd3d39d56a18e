using System;
using System.ComponentModel;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.UI
{
    /// <summary>
    /// Popup showing an operation's progress; it closes itself when the operation completes. Its
    /// Cancel asks the operation to stop.
    /// </summary>
    public class ProgressPopup : IPopupModel, INotifyPropertyChanged
    {
        public ProgressPopup(IProgressReporter reporter)
        {
            Reporter = reporter;
            reporter.ProgressStarted += OnProgress;
            reporter.ProgressChanged += OnProgress;
            reporter.ProgressCompleted += OnCompleted;
            CancelCommand = new DelegateCommand(() => Reporter.RequestCancellation());
        }

        public event EventHandler<PopupClosedEventArgs> Closed;

        public event PropertyChangedEventHandler PropertyChanged;

        public IProgressReporter Reporter { get; }

        public int Percentage => Reporter.Percentage;

        public string OperationDescription => Reporter.OperationDescription;

        public bool IsIndeterminate => Reporter.IsIndeterminate;

        public bool IsFullWindowMode { get; set; }

        public DelegateCommand CancelCommand { get; }

        public void Close(PopupResults results = PopupResults.Close)
        {
            Reporter.ProgressStarted -= OnProgress;
            Reporter.ProgressChanged -= OnProgress;
            Reporter.ProgressCompleted -= OnCompleted;
            Closed?.Invoke(this, new PopupClosedEventArgs(results));
        }

        private void OnProgress(object sender, EventArgs e)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Percentage)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(OperationDescription)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsIndeterminate)));
        }

        private void OnCompleted(object sender, EventArgs<bool> e)
        {
            Close(e.Value ? PopupResults.Ok : PopupResults.Cancel);
        }
    }
}
