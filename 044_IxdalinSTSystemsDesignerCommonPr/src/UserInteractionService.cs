/*
 * Handles user interaction for project commands: Windows Forms file dialogs for opening, importing
 * and saving project files, and WPF popups for confirmations and progress. The file dialogs share
 * one remembered folder. It starts at the file handler's default and moves to the directory of
 * each accepted file. All file dialogs are owned by the WPF main window through a Win32 handle
 * wrapper built on first use. Confirmation methods show a popup through the popup manager and map
 * its result to a PromptResult. GetUserConfirmation can also store a "don't show again" choice in
 * configuration and replay it on later calls without showing a popup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Common.UI;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Forms = System.Windows.Forms;

namespace Ixdalin.ST.SystemsDesigner.Common.Projects.UI
{
    internal class UserInteractionService : IUserInteractionService
    {
        /// <summary>
        /// Supplies the default folder and the project file extension used in dialog filters and
        /// suggested names.
        /// </summary>
        private IProjectFileHandler _fileHandler;
        private readonly IEnumerable<IProjectImportHandler> _importHandlers;
        private readonly IErrorRegistry _errors;
        /// <summary>
        /// Folder the next file dialog opens in; updated after each accepted open, import or
        /// save-as.
        /// </summary>
        private string _currentFolder;
        private Forms.IWin32Window _owner;
        private IPopupManager _popupManager;
        
        private IConfiguration _config;
        /// <summary>
        /// Format for the configuration key prefix of a confirmation id; GetUserConfirmation
        /// appends "save" or "dontSave" to it.
        /// </summary>
        private string _skipConfirmationValueFormat = "DontShow{0}";
        private readonly IProgressReporterFactory _progressReporterFactory;
        private readonly ILogger _logger;

        public UserInteractionService(IProjectFileHandler fileHandler,
            IEnumerable<IProjectImportHandler> importHandlers,
            IErrorRegistry errors,
            IPopupManager popupManager,
            IConfiguration config,
            IProgressReporterFactory progressReporterFactory,
            ILogger logger)
        {
            _fileHandler = fileHandler;
            _importHandlers = importHandlers;
            // Dialogs start in the handler's default folder until the user accepts a file.
            _currentFolder = fileHandler.DefaultFolder;
            _errors = errors;
            _popupManager = popupManager;
            _config = config;
            _progressReporterFactory = progressReporterFactory;
            _logger = logger;
        }

        /// <summary>
        /// Built on first access rather than in the constructor, so Application.Current.MainWindow
        /// is read when a dialog is first shown; the same wrapper and its handle are reused
        /// afterwards.
        /// </summary>
        private Forms.IWin32Window Win32Owner
        {
            get
            {
                if (_owner == null)
                {
                    _owner = new WpfToFormsWindow(Application.Current.MainWindow);
                }

                return _owner;
            }
        }

        public String OpenProjectFromDisk()
        {
            Forms.OpenFileDialog dialog = new Forms.OpenFileDialog();

            InitFileDialog(dialog);

            dialog.Multiselect = false;

            string fileName;
            if (ShowFileDialog(dialog, true, out fileName))
            {
                // The log text is built lazily and records only the file name, not the full path.
                _logger.UserAction(new Lazy<string>(() => $"Open from disk '{System.IO.Path.GetFileName(fileName)}'"));
                // Remembering the folder makes the next dialog open where the user last picked a
                // file.
                _currentFolder = Path.GetDirectoryName(fileName);
                return fileName;
            }

            return null;
        }

        public string ImportProject()
        {
            var extensionNames = new List<string>();
            var extensionSearchPatterns = new List<string>();

            // Each import handler adds one label and one pattern, so a single filter entry covers
            // every importable type; e.g. extensions ".x" and ".y" give labels joined by the
            // AndConjunction resource and patterns "*.x;*.y".
            _importHandlers.ForEach(h => extensionNames.Add($"{h.GetFeatureName()} (*{h.GetFileExtension()})"));
            _importHandlers.ForEach(h => extensionSearchPatterns.Add($"*{h.GetFileExtension()}"));

            // Configured here instead of through InitFileDialog because the filter lists the
            // import formats, not the project file extension.
            var dlg = new Forms.OpenFileDialog
            {
                InitialDirectory = _currentFolder,
                ValidateNames = true,
                Filter = string.Format("{0}|{1}", string.Join(Resources.AndConjunction, extensionNames),
                    string.Join(";", extensionSearchPatterns)),
                Multiselect = false
            };

            string fileName;
            if (ShowFileDialog(dlg, true, out fileName))
            {
                _logger.UserAction(new Lazy<string>(() => $"Import '{System.IO.Path.GetFileName(fileName)}'"));
                _currentFolder = Path.GetDirectoryName(fileName);
                return fileName;
            }

            return null;
        }

        public String SaveProjectAs(String name)
        {
            Forms.SaveFileDialog dialog = new Forms.SaveFileDialog();

            InitFileDialog(dialog);
            
            // Asks the user before an existing file is replaced.
            dialog.OverwritePrompt = true;
            // The format inserts the dot itself, so name "Plant" with extension "ext" suggests
            // "Plant.ext".
            dialog.FileName = $"{name}.{_fileHandler.ProjectFileExtension}";

            string fileName;
            if (ShowFileDialog(dialog, false, out fileName))
            {
                _logger.UserAction(new Lazy<string>(() => $"Save As '{System.IO.Path.GetFileName(fileName)}'"));
                _currentFolder = Path.GetDirectoryName(fileName);
                return fileName;
            }

            return null;
        }

        /// <summary>
        /// Offers Yes, No and Cancel; any result other than Yes or No maps to Cancel.
        /// </summary>
        public async Task<PromptResult> SaveProjectBeforeClosing(string name)
        {
            PopupResults results = await ShowConfirmationPopup(null, string.Format(Resources.DoYouWantSaveChanges, name), 
                PopupResults.Cancel | PopupResults.Yes | PopupResults.No);
                
            return TranslateResult(results);
        }

        public async Task<PromptResult> DeleteProjectConfirmation(string name)
        {
            PopupResults results = await ShowConfirmationPopup(null, string.Format(Resources.DeleteProjectConfirmationMessage,  name), 
                PopupResults.Yes | PopupResults.No);
                
            return TranslateResult(results);
        }

        /// <summary>
        /// Offers Yes and Cancel only, so No is not a button the user can pick here.
        /// </summary>
        public async Task<PromptResult> DeleteReanonlyAttributeConfirmation(string name)
        {
            PopupResults results = await ShowConfirmationPopup(null, string.Format(Resources.DeleteReanonlyAttributeConfirmation,  name), 
                PopupResults.Yes | PopupResults.Cancel);
                
            return TranslateResult(results);
        }

        public async Task<PromptResult> RenameProjectConfirmation(string name, string newName)
        {
            PopupResults results = await ShowConfirmationPopup(null, string.Format(
                Resources.RenameProjectConfirmationMessage, name, newName), 
                PopupResults.Yes | PopupResults.No);
                
            return TranslateResult(results);
        }

        /// <summary>
        /// Returns true to save and false to skip. A remembered choice skips the popup entirely.
        /// Keys come from id: id "Export" gives "DontShowExportsave" and "DontShowExportdontSave".
        /// </summary>
        public async Task<bool> GetUserConfirmation(string message, string question, string id)
        {
            string dontShowAgainConfigKey = string.Format(_skipConfirmationValueFormat, id);
            string saveDontShowAgainConfigKey = dontShowAgainConfigKey + "save";
            string dontSaveDontShowAgainConfigKey = dontShowAgainConfigKey + "dontSave";

            // Checked first, so if both keys were set, the save choice wins.
            if (_config.GetValue<bool>(saveDontShowAgainConfigKey))
            {
                return true;
            }

            if (_config.GetValue<bool>(dontSaveDontShowAgainConfigKey))
            {
                return false;
            }

            // Only the two remembering buttons are offered; a result equal to neither is returned
            // without storing anything.
            PopupResults results = await ShowConfirmationPopup(message, question, PopupResults.SaveDontShow | PopupResults.DontSaveDontShow);
            if (results == PopupResults.SaveDontShow)
            {
                _config.Set(true, saveDontShowAgainConfigKey);
            }
            else if (results == PopupResults.DontSaveDontShow)
            {
                _config.Set(true, dontSaveDontShowAgainConfigKey);
            }

            // The answer comes from the Save flag of the result, not from which key was stored
            // above.
            return results.HasFlag(PopupResults.Save);
        }

        /// <summary>
        /// The reporter is created with an empty title and bound to a ProgressPopup. It is handed
        /// back so the caller drives the progress shown in the popup.
        /// </summary>
        public IProgressReporter CreateProgressPopup()
        {
            IProgressReporter reporter = _progressReporterFactory.CreateProgressReporter(String.Empty);
            var progressPopup = new ProgressPopup(reporter);
            _popupManager.ShowDialog(progressPopup);
            return reporter;
        }

        /// <summary>
        /// Shared by every confirmation method; controls carries the allowed buttons as flags.
        /// </summary>
        private async Task<PopupResults> ShowConfirmationPopup(string message, string question, PopupResults controls)
        {
            ConfirmationPopup popup = new ConfirmationPopup(message, question, controls, _logger);
            return await _popupManager.ShowDialog(popup);
        }

        /// <summary>
        /// Adapts a WPF window to the Forms IWin32Window interface so Forms dialogs can be owned by
        /// it; the handle is read once, at construction.
        /// </summary>
        private class WpfToFormsWindow : Forms.IWin32Window
        {
            public WpfToFormsWindow(Window wpfWindow)
            {
                this.Handle = new WindowInteropHelper(wpfWindow).Handle;
            }

            public System.IntPtr Handle { get; }
        }

        /// <summary>
        /// Shared setup for the open and save-as dialogs: remembered folder, name validation and a
        /// filter built from the project file extension.
        /// </summary>
        private void InitFileDialog(Forms.FileDialog dlg)
        {
            dlg.InitialDirectory = _currentFolder;
            dlg.ValidateNames = true;
            dlg.Filter = string.Format(Resources.ProjectFilesFilter, _fileHandler.ProjectFileExtension);
        }
        
        /// <summary>
        /// Shows the dialog owned by the main window. Returns true only when the user confirmed and
        /// the chosen path could be read; fileName stays null otherwise.
        /// </summary>
        private bool ShowFileDialog(Forms.FileDialog dlg, bool opening, out string fileName)
        {
            var result = dlg.ShowDialog(Win32Owner) == Forms.DialogResult.OK;
            fileName = null;
            if (result)
            {
                try
                {
                    // Reading FileName can throw PathTooLongException for an over-long path, so it
                    // is guarded here.
                    fileName = dlg.FileName;
                }
                catch (PathTooLongException e)
                {
                    // The message prefix depends on whether the dialog was opening or saving; the
                    // failure is registered as a project exception and reported to the caller like
                    // a cancel.
                    var msg = (opening ? Resources.OpeningFailed : Resources.SavingFailed)
                              + " " + Resources.TooLongPathException;
                    _errors.Register(this, msg, e, ErrorTypes.Exception | ErrorTypes.Project);
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Only exact Yes and No pass through; every other value, including combined flags, becomes
        /// Cancel.
        /// </summary>
        private PromptResult TranslateResult(PopupResults results)
        {
            switch (results)
            {
                case PopupResults.Yes:
                    return PromptResult.Yes;
                case PopupResults.No:
                    return PromptResult.No;
                default:
                    return PromptResult.Cancel;
            }
        }
    }
}
