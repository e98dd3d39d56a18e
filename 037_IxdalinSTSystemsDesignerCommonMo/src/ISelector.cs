/*
 * Declares the selector's view, state, selected node and node info, along with settings and a
 * shortcut handler. It also covers pending changes that can be added, saved after a CanSave check,
 * undone, merged or rebuilt, and a CanSaveChanged event.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    public interface ISelector
    {
        string SelectedView { get; set; }

        SelectorState State { get; }

        NodeInfo NodeInfo { get; }

        Node SelectedNode { get; }

        /// <summary>
        /// This is a nullable bool, so it has a third unset state besides true and false.
        /// </summary>
        bool? IsFirstTimeAddMode { get; set; }

        IPageShortcutHandler PageShortcutHandler { get; }

        IGeneralSettingsModel GeneralSettings { get; }

        event EventHandler CanSaveChanged;

        void SetSelected(RuntimeChangeSelectionState state, bool replace);

        void AddCurrent();

        void SaveChanges();

        bool CanSave();

        void UndoChanges();

        void TryMergeNode(Node selectedNode);

        void InitializeTransactionChanges();

        void Rebuild();
    }
}
