using System.Collections.Generic;
using System.Windows.Input;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI
{
    /// <summary>
    /// Keyboard shortcuts of one page (its Context, for example "StartViewModel"): each shortcut runs
    /// the command bound to it, if the command can run now.
    /// </summary>
    internal class PageShortcutHandler : IPageShortcutHandler
    {
        private readonly Dictionary<string, ICommand> _commands = new Dictionary<string, ICommand>();

        public PageShortcutHandler(string context)
        {
            Context = context;
        }

        public string Context { get; }

        public void SetCommandBinding(string shortcut, ICommand command)
        {
            if (command == null)
            {
                _commands.Remove(shortcut);
            }
            else
            {
                _commands[shortcut] = command;
            }
        }

        public void ProcessShortcut(string shortcut)
        {
            ICommand command;
            if (shortcut != null && _commands.TryGetValue(shortcut, out command) && command.CanExecute(null))
            {
                command.Execute(null);
            }
        }
    }
}
