/*
 * Bundles the services that model code reaches through IRuntimeContext into one object. The
 * constructor stores each argument in a get-only property and does no other work.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    internal class RuntimeContext : IRuntimeContext
    {
        /// <summary>
        /// Arguments are not null-checked, so a null service shows up only when a caller uses the
        /// property. The imageDataProvider parameter is exposed as CategoryIconDataProvider.
        /// </summary>
        public RuntimeContext(
            IRuntime runtime,
            ISelectionManager selectionManager,
            IModelHelper helper,
            ISelector selector,
            IModelCommands commands,
            IBomService bomService,
            IPropertyService propertyService,
            IPopupManager popupManager,
            ILocalizationService localizationService,
            IClipboardService clipboardService,
            INodePhotoService nodePhotoService,
            INodeIconService nodeIconService,
            ICategoryIconDataProvider imageDataProvider,
            IInfoService infoService,
            IUndoRedoManager undoRedoManager,
            ILanguageService languageService,
            IProductNameHander productNameHander,
            INavigationService navigationService,
            IDataProjectionService dataProjectionService,
            IDrawingService drawingService,
            ILogger logger)
        {
            // Each property is assigned only here, and get-only auto-properties cannot change
            // later, so every holder of this context sees the same services for its lifetime.
            Runtime = runtime;
            SelectionManager = selectionManager;
            NodePhotoService = nodePhotoService;
            NodeIconService = nodeIconService;
            CategoryIconDataProvider = imageDataProvider;
            Helper = helper;
            Selector = selector;
            Commands = commands;
            PopupManager = popupManager;
            BomService = bomService;
            PropertyService = propertyService;
            LocalizationService = localizationService;
            ClipboardService = clipboardService;
            InfoService = infoService;
            UndoRedoManager = undoRedoManager;
            LanguageService = languageService;
            ProductNameHander = productNameHander;
            NavigationService = navigationService;
            DataProjectionService = dataProjectionService;
            DrawingService = drawingService;
            Logger = logger;
        }

        public INodePhotoService NodePhotoService { get; }

        public INodeIconService NodeIconService { get; }

        public ICategoryIconDataProvider CategoryIconDataProvider { get; }

        public IRuntime Runtime { get; }

        public ISelectionManager SelectionManager { get; }

        /// <summary>
        /// QuantityStorageValidator uses this helper to resolve attribute ids by name and products
        /// by id while it checks stored nodes.
        /// </summary>
        public IModelHelper Helper { get; }

        public ISelector Selector { get; }

        public IModelCommands Commands { get; }

        public IBomService BomService { get; }

        public IPropertyService PropertyService { get; }

        public IPopupManager PopupManager { get; }

        public ILocalizationService LocalizationService { get; }

        public IClipboardService ClipboardService { get; }

        public IInfoService InfoService { get; }

        public IUndoRedoManager UndoRedoManager { get; }

        public ILanguageService LanguageService { get; }

        public IProductNameHander ProductNameHander { get; }

        public INavigationService NavigationService { get; }

        public IDataProjectionService DataProjectionService { get; }

        public IDrawingService DrawingService { get; }

        public ILogger Logger { get; }
    }
}
