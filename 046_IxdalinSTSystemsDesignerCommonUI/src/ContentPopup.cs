using System;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.UI
{
    /// <summary>
    /// Popup around any content (a view model the popup's template shows); a closable one offers
    /// a close command.
    /// </summary>
    public class ContentPopup : IPopupModel
    {
        public ContentPopup(object content, bool closable)
        {
            Content = content;
            IsClosable = closable;
            CloseCommand = new DelegateCommand(() => Close(), () => IsClosable);
        }

        public event EventHandler<PopupClosedEventArgs> Closed;

        public object Content { get; }

        public bool IsClosable { get; }

        public bool IsFullWindowMode { get; set; }

        public DelegateCommand CloseCommand { get; }

        public void Close(PopupResults results = PopupResults.Close)
        {
            Closed?.Invoke(this, new PopupClosedEventArgs(results));
        }
    }

    /// <summary>
    /// Wraps content shown through IPopupManager.Show in a ContentPopup.
    /// </summary>
    public class PopupModelProvider : IPopupModelProvider
    {
        public IPopupModel Create(object content, bool closable = false)
        {
            return new ContentPopup(content, closable);
        }
    }
}
