/*
 * Popup model that exposes a fixed document sequence for display and a close command. The command
 * calls Close with its default result, which raises Closed with PopupResults.Close.
 */
using System;
using System.Windows.Documents;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.UI
{
    public class DocumentPreviewPopup : IPopupModel
    {
        public DocumentPreviewPopup(FixedDocumentSequence document)
        {
            CloseCommand = new DelegateCommand(() => { this.Close(); });
            Viewer = document;
        }

        public event EventHandler<PopupClosedEventArgs> Closed;

        public int MinWidth { get; set; }

        public int MinHeight { get; set; }

        public bool IsFullWindowMode { get; set; }

        public DelegateCommand CloseCommand { get; private set; }

        public FixedDocumentSequence Viewer { get; set; }

        public void Close(PopupResults results = PopupResults.Close)
        {
            Closed(this, new PopupClosedEventArgs(results));
        }
    }
}
