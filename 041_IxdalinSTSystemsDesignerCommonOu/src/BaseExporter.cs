using Ixdalin.ST.SystemsDesigner.Foundation;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using Ixdalin.ST.SystemsDesigner.Common.Output.UI.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Common.Output.UI
{
    /// <summary>
    /// A base class for exporters.
    /// </summary>
    public abstract class BaseExporter
    {
        #region Private Members

        private const string AvoidFileOpeningParameter = "AvoidOpeningExportedFile";
        private readonly IErrorRegistry _errorsRegistry;
        private readonly IConfiguration _configuration;
        private readonly IOutputUserInteractionService _outputUserInteractionService;

        /// <summary>
        /// Keep track of last used directory.
        /// This will serve as the initial directory in save file dialog box the next time it is used.
        /// </summary>
        private string _lastDirectory;
        #endregion

        /// <summary>
        /// The constructor of <see cref="BaseExporter"/>
        /// </summary>
        /// <param name="configuration"> configuration the configuration service</param>
        /// <param name="errorsRegistry">Instance for registering export errors</param>
        /// <param name="outputUserInteractionService">Service for interaction with file system</param>
        protected BaseExporter(IConfiguration configuration,
            IErrorRegistry errorsRegistry, IOutputUserInteractionService outputUserInteractionService)
        {
            _configuration = configuration;
            _errorsRegistry = errorsRegistry;
            _outputUserInteractionService = outputUserInteractionService;
        }

        /// <summary>
        /// Gets the ErrorsRegistry
        /// </summary>
        protected IErrorRegistry ErrorsRegistry
        {
            get { return _errorsRegistry; }
        }

        /// <summary>
        /// Opens a file with the correct application.
        /// </summary>
        /// <param name="filePath"> filePath.</param>
        protected void OpenFile(string filePath)
        {
            // When the AvoidOpeningExportedFile setting is true, the exported file is never
            // opened.
            if (!_configuration.Get<bool>(AvoidFileOpeningParameter))
            {
                try
                {
                    // UseShellExecute is needed so the file opens in the application associated
                    // with its extension, not as an executable.
                    Process.Start(new ProcessStartInfo(filePath) { UseShellExecute = true });
                }
                catch (Win32Exception exception)
                {
                    // A Win32Exception, such as when no application is associated with the file,
                    // is registered as a GUI error instead of being thrown. Other exception types
                    // still propagate.
                    ErrorsRegistry.Register(this, string.Format(Resources.FileOpenError, filePath), exception, ErrorTypes.Gui);
                }
            }
        }

        /// <summary>
        /// Gets the output file name.
        /// </summary>
        /// <param name="projectName">The selected project</param>
        /// <param name="suffixName">The value which is suffix to the output filename</param>
        /// <param name="fileFilter">The file filter.</param>
        protected virtual string GetOutputFileName(string projectName, string suffixName, string fileFilter)
        {
            // The suggested name joins the two parts with " - ". For example, project "Plant" and
            // suffix "Drawing" give "Plant - Drawing". The dialog starts in the last folder used,
            // which is null on the first call.
            string file = _outputUserInteractionService.GetOutputFilePath(fileFilter, _lastDirectory, projectName + " - " + suffixName);

            // A null result leaves the remembered folder unchanged, so the next dialog still opens
            // in the previous folder.
            if (file != null)
            {
                _lastDirectory = Path.GetDirectoryName(file);
            }

            return file;
        }
    }
}
