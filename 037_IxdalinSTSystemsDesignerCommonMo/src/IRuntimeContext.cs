/*
 * Declares one object that exposes the runtime and read-only getters for selection, commands,
 * properties, localization, language, clipboard, undo and redo, navigation, projection, drawing,
 * logging and further services. IRuntimeModelSerializer and IStorageValidator take it as a
 * parameter, so a caller hands them every service in one argument.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using Ixdalin.ST.SystemsDesigner.Foundation;

    public interface IRuntimeContext
    {
        /// <summary>
        /// Gives access to the root node and to the transaction methods declared by IRuntime.
        /// </summary>
        IRuntime Runtime { get; }

        ISelectionManager SelectionManager { get; }

        IModelHelper Helper { get; }

        ISelector Selector { get; }

        IModelCommands Commands { get; }

        IBomService BomService { get; }

        ICategoryIconDataProvider CategoryIconDataProvider { get; }

        INodePhotoService NodePhotoService { get; }

        INodeIconService NodeIconService { get; }

        IPopupManager PopupManager { get; }

        IPropertyService PropertyService { get; }

        ILocalizationService LocalizationService { get; }

        IClipboardService ClipboardService { get; }

        IInfoService InfoService { get; }

        /// <summary>
        /// Exposes the undo and redo stacks, the dirty flag and the Undo and Redo operations.
        /// </summary>
        IUndoRedoManager UndoRedoManager { get; }

        ILanguageService LanguageService { get; }

        IProductNameHander ProductNameHander { get; }

        INavigationService NavigationService { get; }

        IDataProjectionService DataProjectionService { get; }

        IDrawingService DrawingService { get; }

        ILogger Logger { get; }
    }
}
