namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Ixdalin.ST.SystemsDesigner.Common.Projects;
    using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
    using Ixdalin.ST.SystemsDesigner.Foundation;
    using Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC;

    /// <summary>
    /// Handler for ImportProject, which creates a project by loading the given IFC file.
    /// </summary>
    /// <seealso cref="IProjectImportHandler" />
    internal class IfcImportHandler : IProjectImportHandler
    {
        /// <summary>
        /// Matched case-sensitively by CanHandle, so ".IFC" files are not accepted.
        /// </summary>
        private const string FileExtension = "ifc";

        private readonly IEnumerable<IIfcImportMethod> _ifcImportMethods;

        private readonly IErrorRegistry _errors;

        private readonly Common.Model.ILocalizationService _localizationService;

        private readonly IIFCReader _iIFCReader;

        private readonly ILogger _logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="IfcImportHandler" /> class.
        /// </summary>
        /// <param name="ifcImportMethods">The ifc import methods.</param>
        /// <param name="errors">The errors.</param>
        /// <param name="localizationService">The localization service.</param>
        /// <param name="iIFCReader">The ifc reader.</param>
        /// <param name="logger">The logger.</param>
        public IfcImportHandler(
            IEnumerable<IIfcImportMethod> ifcImportMethods,
            IErrorRegistry errors,
            Common.Model.ILocalizationService localizationService,
            IIFCReader iIFCReader,
            ILogger logger)
        {
            _ifcImportMethods = ifcImportMethods;
            _errors = errors;
            _localizationService = localizationService;
            _iIFCReader = iIFCReader;
            _logger = logger;
        }

        /// <summary>
        /// Gets whether the file can be processed according to specific criteria.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>
        /// Whether the file can be processed according to specific criteria.
        /// </returns>
        public bool CanHandle(string path)
        {
            return path.EndsWith($".{FileExtension}");
        }

        /// <summary>
        /// Gets the feature name.
        /// </summary>
        /// <returns>
        /// The feature name.
        /// </returns>
        public string GetFeatureName()
        {
            return string.Format("AutoCAD");
        }

        /// <summary>
        /// Gets the file extension.
        /// </summary>
        /// <returns>
        /// The file extension.
        /// </returns>
        public string GetFileExtension()
        {
            return $".{FileExtension}";
        }

        /// <summary>
        /// Handles the specified path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>
        /// the resulting project.
        /// </returns>
        public Project Handle(string path)
        {
            Project resultingProject = null;
            try
            {
                // reads the.ifc file
                Foundation.IO.IFC.Model.Project ifcProject = _iIFCReader.LoadProject(path);
                // SingleOrDefault throws if more than one method accepts the model, and that lands
                // in the generic catch as an unexpected error.
                var suitableImportMethod = _ifcImportMethods.SingleOrDefault(p => p.CanHandle(ifcProject));
                if (suitableImportMethod != null)
                {
                    // Returns the import result directly, so a null result here registers no
                    // error.
                    return suitableImportMethod.Import(ifcProject);
                }

                // If no import method can handle the ifc file, an error is registered to stop further import.
                string message =
                    string.Format(TextResources.Resources.IfcImportNoDevicesAssigned,
                    _localizationService.GetValue("FileImportFailed"));
                // Reaching this point means no method accepted the model; the handler returns null
                // with a blocking error.
                this.RegisterError(message);
            }
            catch (InvalidDataException exception)
            {
                this.RegisterError(exception.Message);
            }
            catch (IOException ex)
            {
                var errorMessage = string.Format(
                    TextResources.Resources.FileInvalidFormat,
                    _localizationService.GetValue("FileImportFailed"));
                this.RegisterError(errorMessage);
                // Unlike the distribution handler, I/O failures here are logged, and the message
                // treats them as an invalid file format.
                _logger.Error(errorMessage + ex);
            }
            catch (InputDistributionException ex)
            {
                this.RegisterError(ex.Message);
            }
            catch (Exception ex)
            {
                var errorMessage = string.Format(
                    TextResources.Resources.ImportFileUnexpectedError,
                    _localizationService.GetValue("FileImportFailed"));
                this.RegisterError(errorMessage);
                _logger.Error(errorMessage + ex);
            }

            return resultingProject;
        }

        /// <summary>
        /// Determines whether the file version is older than the application version.
        /// </summary>
        /// <param name="version">The application version</param>
        /// <param name="fileVersion">The file version</param>
        /// <returns>
        ///   <c>true</c> if [is template file older than version] [the specified version]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsTemplateFileOlderThanVersion(string version, string fileVersion)
        {
            // IFC files carry no template version, so they are never reported as outdated.
            return false;
        }

        /// <summary>
        /// Sets the progress reporter.
        /// </summary>
        /// <param name="progressReporter">The progress reporter.</param>
        public void SetProgressReporter(IProgressReporter progressReporter)
        {
            progressReporter.OperationDescription = TextResources.Resources.ImportLoadingDistrbutionLabel;
            progressReporter.IsIndeterminate = true;

            // Every import method subscribes to cancellation, not just the one chosen later,
            // because the choice is made only after the file has loaded.
            _ifcImportMethods.ForEach(c => progressReporter.CancellationRequested += (args, e) => c.Cancel());

            progressReporter.Start(1);
        }

        private void RegisterError(string message)
        {
            // Unpauses the registry so the blocking, modal error is shown at once.
            this._errors.IsPaused = false;
            this._errors.Register(
                this,
                message,
                null,
                ErrorTypes.BlockingError | ErrorTypes.Message | ErrorTypes.Modal);
        }
    }
}
