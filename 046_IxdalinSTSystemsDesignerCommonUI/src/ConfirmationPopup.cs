using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.UI
{
    /// <summary>
    /// Popup with a message, a question and one button per answer flag in the given controls
    /// (Yes, No, Save, DontSave, Ok, Continue, Cancel). The DontShow flag adds a "don't show again"
    /// choice instead of a button: when it is ticked the answer carries DontShow too, e.g. Save
    /// becomes SaveDontShow.
    /// </summary>
    public class ConfirmationPopup : IPopupModel
    {
        private readonly ILogger _logger;

        public ConfirmationPopup(string message, string question, PopupResults controls, ILogger logger)
        {
            Message = message;
            Question = question;
            _logger = logger;
            Buttons = Enum.GetValues(typeof(PopupResults)).Cast<PopupResults>()
                .Where(r => r != PopupResults.Close && r != PopupResults.DontShow && IsSingleFlag(r) && controls.HasFlag(r))
                .ToList();
            CanDontShowAgain = controls.HasFlag(PopupResults.DontShow) && controls != PopupResults.Close;
            ButtonCommand = new DelegateCommand<PopupResults>(Answer);
            CloseCommand = new DelegateCommand(() => Close());
        }

        public event EventHandler<PopupClosedEventArgs> Closed;

        public string Message { get; }

        public string Question { get; }

        public IList<PopupResults> Buttons { get; }

        public bool CanDontShowAgain { get; }

        public bool DontShowAgain { get; set; }

        public int MinWidth { get; set; }

        /// <summary>
        /// Alignment of the message text in the popup view ("Left", "Center", ...).
        /// </summary>
        public string TextAlignment { get; set; }

        public bool IsFullWindowMode { get; set; }

        public DelegateCommand<PopupResults> ButtonCommand { get; }

        public DelegateCommand CloseCommand { get; }

        public void Close(PopupResults results = PopupResults.Close)
        {
            Closed?.Invoke(this, new PopupClosedEventArgs(results));
        }

        private void Answer(PopupResults result)
        {
            if (CanDontShowAgain && DontShowAgain)
            {
                result |= PopupResults.DontShow;
            }

            _logger?.UserAction(new Lazy<string>(() => $"Popup '{Question ?? Message}' answered '{result}'"));
            Close(result);
        }

        private static bool IsSingleFlag(PopupResults value)
        {
            var bits = (int)value;
            return (bits & (bits - 1)) == 0;
        }
    }
}
