/*
 * Message dialog view model. Each button returns its UserAction through ButtonCommand, which
 * raises RequestAction for whoever is waiting on the dialog.
 */
using System;
using System.Windows.Input;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration
{
    public class MessageViewModel : BaseViewModel
    {
        /// <summary>
        /// Starts with an empty handler, so Invoke below never hits a null delegate, even with no
        /// subscribers.
        /// </summary>
        internal event EventHandler<EventArgs<UserAction>> RequestAction = (c, e) => { };

        public MessageViewModel(MessageType type, string message, UserAction[] buttons)
        {
            Type = type;
            Message = message;
            Buttons = buttons;
            ButtonCommand = new DelegateCommand<UserAction>(ButtonCommandExecute);
        }

        public MessageType Type { get; private set; }
        public string Message { get; private set; }
        public UserAction[] Buttons { get; private set; }
        public ICommand ButtonCommand { get; private set; }

        private void ButtonCommandExecute(UserAction action)
        {
            // Passes the action bound to the pressed button as the event value.
            RequestAction.Invoke(this, new EventArgs<UserAction>(action));
        }
    }
}
