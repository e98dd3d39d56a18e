using System;

using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.CAD;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Components
{
    public class ContextMenuComponent : IContextMenu
    {
        private event EventHandler assignLoopEventHandler;
        private event EventHandler unAssignLoopEventHandler;
        private event EventHandler contextMenuPopupEventHandler;
        private readonly ILogService _logService;
        private readonly IDialogService _dialogService;
        private readonly IContextMenuService _contextMenuService;
        private readonly IProjectViewModel _projectViewModel;
        private readonly ISelectPanelAndLoopViewModel _selectLoopViewModel;

        public ContextMenuComponent(ILogService logService, IDialogService dialogService,
            IContextMenuService contextMenuService, IProjectViewModel projectViewModel,
            ISelectPanelAndLoopViewModel selectLoopViewModel)
        {
            _logService = logService;
            _dialogService = dialogService;
            _contextMenuService = contextMenuService;
            _projectViewModel = projectViewModel;
            _selectLoopViewModel = selectLoopViewModel;
        }

        /// Creates the context menu for the AutoCad editor, once created, will fire events to handle user actions.
        public void CreateContextMenu()
        {
            _logService.LogAction();

            // Handlers are added to private events and those event delegates are passed to the
            // menu service, so the service holds the combined delegates built at this point.
            contextMenuPopupEventHandler += ContextMenuPopupHandler;
            assignLoopEventHandler += AssignToPanelAndLoopHandler;
            unAssignLoopEventHandler += UnassignToPanelAndLoopHandler;
            // The popup handler is registered first so that menu item states can be refreshed each
            // time the menu opens.
            _contextMenuService.InitContextMenu(contextMenuPopupEventHandler);
            _contextMenuService.AddMenuItem(TextResources.Resources.AssignToPanelAndLoopOption, assignLoopEventHandler);
            _contextMenuService.AddMenuItem(TextResources.Resources.UnassignFromPanelAndLoopOption, unAssignLoopEventHandler);
        }

        /// Removes the context menu for the AutoCad editor, and removes any registered events.
        public void RemoveContextMenu()
        {
            _logService.LogAction();

            // The popup handler is not removed here, so calling CreateContextMenu again adds a
            // second copy of it to the private event.
            _contextMenuService.RemoveContextMenu();
            // Removing handlers after the delegates were handed to the service changes only these
            // fields, not the delegates the service already holds.
            assignLoopEventHandler -= AssignToPanelAndLoopHandler;
            unAssignLoopEventHandler -= UnassignToPanelAndLoopHandler;
        }

        /// Performs actions associated with the Assign To Panel and Loop context menu.
        public void AssignToPanelAndLoopHandler(object sender, EventArgs e)
        {
            AssignToPanelAndLoop();
        }

        /// Performs actions associated with the Unassign From Panel and Loop context menu.
        public void UnassignToPanelAndLoopHandler(object sender, EventArgs e)
        {
            UnassignToPanelAndLoop();
        }

        public void ContextMenuPopupHandler(object sender, EventArgs e)
        {
            ContextMenuPopup();
        }


        /// <summary>
        /// Actions associated with the Assign To Panel and Loop context menu.
        /// </summary>
        private void AssignToPanelAndLoop()
        {
            _logService.LogAction();
            // The selection view model is loaded from the selected blocks before the modal window
            // opens, so the dialog shows their current panel and loop.
            _selectLoopViewModel.CopyFromBlockPanelAndLoop();
            _dialogService.ShowModalWindow<ISelectPanelAndLoopView>();
        }
        /// <summary>
        /// Actions associated with the Unassign From Panel and Loop context menu.
        /// </summary>
        private void UnassignToPanelAndLoop()
        {
            _logService.LogAction();
            _projectViewModel.UnassignDevices();
        }

        /// <summary>
		///  Actions triggered on context menu popup.
		/// </summary>
		void ContextMenuPopup()
        {
            // Menu items are looked up by their display text, so the same resource strings must be
            // used here and in AddMenuItem.
            _contextMenuService.SetMenuItemState(TextResources.Resources.AssignToPanelAndLoopOption, _projectViewModel.CanAssignDevices);
            _contextMenuService.SetMenuItemState(TextResources.Resources.UnassignFromPanelAndLoopOption, _projectViewModel.CanUnassignDevices);
        }
    }
}
