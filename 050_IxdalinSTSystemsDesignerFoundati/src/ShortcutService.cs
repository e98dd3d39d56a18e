/*
 * Sends keyboard shortcuts to the single page shortcut handler that is current. It follows
 * navigation: Navigating clears the handler at the start of an outer navigation and looks one up
 * by the entity's runtime type name, and Navigated ends the navigation. A handler is set only
 * while none is current, so the first match during a navigation wins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp
{
    internal class ShortcutService : IShortcutService
    {
        private List<Tuple<string, string, ICommand>> _commandBindings;
        private IEnumerable<IPageShortcutHandler> _pageShortcutHandlers;
        private IPageShortcutHandler _currentShortcutHandler;
        private bool _isNavigationProgress = false;

        public ShortcutService(IEnumerable<IPageShortcutHandler> pageShortcutHandlers, INavigationService navigation)
        {
            _pageShortcutHandlers = pageShortcutHandlers;
            _commandBindings = new List<Tuple<string, string, ICommand>>();

            navigation.Navigating += this.OnNavigating;
            navigation.Navigated += this.OnNavigated;
        }

        public void ClearContext()
        {
            this._currentShortcutHandler = null;
        }

        public void ProcessShortcut(string shortcut)
        {
            // With no current handler, the shortcut is ignored.
            this._currentShortcutHandler?.ProcessShortcut(shortcut);
        }

        public bool TryUpdateContext(string context)
        {
            var pageShortcutHandler = this._pageShortcutHandlers.Where(s => s.Context == context).FirstOrDefault();
            // Example: with handler "A" current, a call for context "B" returns false and keeps
            // "A" until ClearContext is called.
            if (pageShortcutHandler != null && this._currentShortcutHandler == null)
            {
                this._currentShortcutHandler = pageShortcutHandler;
                return true;
            }

            return false;
        }

        private void OnNavigating(object sender, EventArgs<object> entity)
        {
            // A Navigate issued while another navigation is still in progress keeps the outer
            // navigation's context instead of clearing it.
            if (!this._isNavigationProgress)
            {
                this.ClearContext();
            }

            this._isNavigationProgress = true;
            // The entity's type name serves as the context; for example, an entity of class
            // EditorPage looks for a handler whose Context is "EditorPage".
            this.TryUpdateContext(entity.Value.GetType().Name);
        }

        private void OnNavigated(object sender, EventArgs<object> entity)
        {
            // Any Navigated event clears the flag, including one from a nested navigation.
            this._isNavigationProgress = false;
        }
    }
}
