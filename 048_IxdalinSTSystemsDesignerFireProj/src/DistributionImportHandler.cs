/*
 * Imports a quick-start spreadsheet and turns it into a project by passing the parsed input to a
 * distribution service. Handle drives the whole path. ReadAndValidateInput reads the Parameters,
 * Devices and About sheets, turns "-" cells into empty strings, drops blank device rows and checks
 * the parameter and device rules. It then applies a country fallback and runs the injected
 * template validators in turn, and maps the result into DistributionInput through a JSON round
 * trip. Any failure along that path is caught in Handle, registered as a blocking modal error, and
 * gives back a null project. SetProgressReporter forwards the reporter's cancellation to the
 * service's Cancel.
 */
namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Ixdalin.ST.SystemsDesigner.Common.Model;
    using Ixdalin.ST.SystemsDesigner.Common.Projects;
    using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
    using Ixdalin.ST.SystemsDesigner.Foundation;
    using Newtonsoft.Json;

    /// <summary>
    /// Handler for ImportProject. This creates the distribution by importing the parameters and devices as input to the distribution service.
    /// </summary>
    /// <seealso cref="IProjectImportHandler" />
    public class DistributionImportHandler : IProjectImportHandler
    {
        /// <summary>
        /// Stored without the dot; CanHandle and GetFileExtension both add it, so the match is on
        /// ".xlsx".
        /// </summary>
        private const string FileExtension = "xlsx";

        private readonly IDistributionService _distributionService;

        private readonly IExcelReader _excelReader;

        private readonly IErrorRegistry _errors;

        private readonly ILocalizationService _localizationService;

        private readonly ILogger _logger;

        /// <summary>
        /// Each validator is created only when its Value is first read in TemplateContentValidator,
        /// and they run in the order this sequence yields them.
        /// </summary>
        private readonly IEnumerable<Lazy<IDistributionTemplateValidator>> _validators;

        /// <summary>
        /// Version put into the About data when the About sheet yields no rows.
        /// </summary>
        private const string FallbackVersion = "2.4";

        /// <summary>
        /// Initializes a new instance of the <see cref="DistributionImportHandler"/> class.
        /// </summary>
        /// <param name="distributionService">The distribution service.</param>
        /// <param name="excelReader">The excel reader.</param>
        /// <param name="errors">The errors.</param>
        /// <param name="localizationService">The localization service.</param>
        /// <param name="logger">The logger.</param>
        /// <param name="validators">Distribution validators needed to validate the input content.</param>
        public DistributionImportHandler(
            IDistributionService distributionService,
            IExcelReader excelReader,
            IErrorRegistry errors,
            ILocalizationService localizationService,
            ILogger logger,
            IEnumerable<Lazy<IDistributionTemplateValidator>> validators)
        {
            _distributionService = distributionService;
            _excelReader = excelReader;
            _errors = errors;
            _localizationService = localizationService;
            _logger = logger;
            _validators = validators;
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
            // The match is case sensitive, so "plan.XLSX" returns false, and a null path throws.
            return path.EndsWith($".{FileExtension}");
        }

        /// <summary>
        /// Gets the feature name - it must be unique within all IProjectImportHandler implementation and will be used in the open file dialog.
        /// </summary>
        /// <returns>
        /// Returns the feature name.
        /// </returns>
        public string GetFeatureName()
        {
            return string.Format("Quick start");
        }

        /// <summary>
        /// Gets the file extension that is used by the handler.
        /// </summary>
        /// <returns>
        /// Handler specific file extension.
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
        /// The resulting project.
        /// </returns>
        public Project Handle(string path)
        {
            // Stays null whenever an exception is caught below, so callers get null as the failure
            // result after the error has been registered.
            Project resultingProject = null;
            try
            {
                var input = ReadAndValidateInput(path);
                resultingProject = _distributionService.Solve(input);
            }
            catch (SpreadSheetNotFoundException exception)
            {
                // These three exception types carry messages that are already worded for the user,
                // so the message is registered as it is.
                RegisterError(exception);
            }
            catch (InvalidDataException exception)
            {
                RegisterError(exception);
            }
            catch (InputDistributionException exception)
            {
                RegisterError(exception);
            }
            catch (IOException)
            {
                // An I/O failure gets a generic message that names the path instead of the
                // exception text, and it is not logged.
                var errorMessage = string.Format(
                    TextResources.Resources.DistributionFileOpeningError,
                    _localizationService.GetValue("FileImportFailed"),
                    path);
                RegisterError(errorMessage);
            }
            catch (Exception ex)
            {
                // Fallback for everything else: the user sees a generic message, while the message
                // and the full exception go to the log.
                var errorMessage = string.Format(
                    TextResources.Resources.ImportFileUnexpectedError,
                    _localizationService.GetValue("FileImportFailed"));
                RegisterError(errorMessage);
                _logger.Error(errorMessage + ex);
            }

            return resultingProject;
        }

        /// <summary>
        /// Sets the progress reporter.
        /// </summary>
        /// <param name="progressReporter">The progress reporter.</param>
        public void SetProgressReporter(IProgressReporter progressReporter)
        {
            progressReporter.OperationDescription = TextResources.Resources.ImportLoadingDistrbutionLabel;
            progressReporter.IsIndeterminate = true;
            // Cancellation requested on the reporter is forwarded to the distribution service that
            // Handle calls Solve on.
            progressReporter.CancellationRequested += (args, e) => _distributionService.Cancel();

            progressReporter.Start(1);
        }

        /// <summary>
        /// Determines whether the file version is older than the application version
        /// </summary>
        /// <param name="version">The application version</param>
        /// <param name="fileVersion">The file version</param>
        /// <returns>whether the version is older</returns>
        public bool IsTemplateFileOlderThanVersion(string version, string fileVersion)
        {
            // A missing file version counts as not older, so files without one pass this check.
            if (string.IsNullOrEmpty(fileVersion))
            {
                return false;
            }

            // System.Version compares component by component as numbers, so "2.4" is older than
            // "2.10"; a string that is not a valid version makes the constructor throw.
            var versionFromFile = new Version(fileVersion);
            var appVersion = new Version(version);

            return versionFromFile < appVersion;
        }

        /// <summary>
        /// Order matters here: dashes are cleared before blank rows are filtered, and parameters
        /// are checked before devices. The country fallback and the template validators see only
        /// input that passed those checks. The project name is the file name without its extension,
        /// e.g. "C:\Plans\Site A.xlsx" gives "Site A".
        /// </summary>
        private DistributionInput ReadAndValidateInput(string path)
        {
            // Read the excel file sheets
            IEnumerable<DistributionExcelInputParameters> inputParameters = _excelReader.Read<DistributionExcelInputParameters>(
                path,
                new ExcelReaderOptions
                {
                    HeaderRow = 1,
                    SpreadSheetName = "Parameters"
                });

            IEnumerable<DistributionExcelInputDevice> inputDevices = _excelReader.Read<DistributionExcelInputDevice>(path, new ExcelReaderOptions
            {
                HeaderRow = 1,
                SpreadSheetName = "Devices"
            });

            IEnumerable<DistributionExcelInputAbout> inputAbout = _excelReader.Read<DistributionExcelInputAbout>(path, new ExcelReaderOptions
            {
                HeaderRow = 1,
                SpreadSheetName = "About"
            });

            // Changes the device objects in place, so the filter below and the later validation
            // treat a "-" cell like an empty one.
            TransfromEmptyInputs(inputDevices);

            // Drops rows that have neither a main CTN nor a quantity, such as trailing blank rows.
            // A row with CTN "-" and quantity 0 becomes "" and 0 and is dropped. A row with
            // quantity 3 but no CTN is kept, and ValidateDeviceInput rejects it later.
            IEnumerable<DistributionExcelInputDevice> validDevices = inputDevices.Where(d => !string.IsNullOrEmpty(d.PrimaryProductCtn) || d.Quantity != 0);

            // Only the first row of the Parameters and About sheets is used; any further rows are
            // ignored.
            var devices = new DistributionExcelInput
            {
                Devices = validDevices,
                Parameters = inputParameters?.FirstOrDefault(),
                About = inputAbout.FirstOrDefault() ?? new DistributionExcelInputAbout { Version = FallbackVersion },
            };

            _logger.Info("Validating input parameters");
            ValidateInputParameters(devices.Parameters);
            ValidateDeviceInput(devices.Devices);
            _logger.Info("Checking file content");
            // The validators may return a different DistributionExcelInput, so their result
            // replaces the local before mapping.
            devices = this.TemplateContentValidator(devices);
            return MapInputFromExcelToDistribution(devices.Parameters, devices.Devices, System.IO.Path.GetFileNameWithoutExtension(path));
        }

        /// <summary>
        /// Copies the Excel rows into the service's input types by serializing them to JSON and
        /// deserializing, so values carry over by matching property names. The single parameter row
        /// is wrapped in a one-item list.
        /// </summary>
        private DistributionInput MapInputFromExcelToDistribution(
            DistributionExcelInputParameters excelParameters,
            IEnumerable<DistributionExcelInputDevice> excelDevices,
            string projectName)
        {
            var inputDistributionParameters = JsonConvert.DeserializeObject<DistributionInputParameters>(
                JsonConvert.SerializeObject(excelParameters));

            var inputDistributionDevices = JsonConvert.DeserializeObject<List<DistributionInputDevice>>(JsonConvert.SerializeObject(excelDevices));

            var distributionInput = new DistributionInput
            {
                Devices = inputDistributionDevices,
                Parameters = new List<DistributionInputParameters> { inputDistributionParameters },
                ProjectName = projectName
            };

            return distributionInput;
        }

        private void ValidateDeviceInput(IEnumerable<DistributionExcelInputDevice> distributionExcelInputDevices)
        {
            string errorMessageMissingDevices = string.Format(TextResources.Resources.MissingDevicesMessage,
                    _localizationService.GetValue("FileImportFailed"));

            // Also reached when every row was filtered out as blank.
            if (distributionExcelInputDevices == null || !distributionExcelInputDevices.Any())
            {
                throw new InputDistributionException(errorMessageMissingDevices);
            }

            // Counts from 1 over the filtered devices, so the reported row number is the position
            // among the kept rows, not the spreadsheet row.
            long rowCounter = 0;
            int totalCount = 0;
            foreach (var distributionExcelInputDevice in distributionExcelInputDevices)
            {
                rowCounter++;
                // Quantity must lie within 0 to 32768 inclusive; e.g. -1 or 40000 throws with the
                // row number, the value and this maximum.
                const long quantityMaximum = 32768;

                if (distributionExcelInputDevice.Quantity < 0
                    || distributionExcelInputDevice.Quantity > quantityMaximum)
                {
                    throw new InputDistributionException(string.Format(
                        TextResources.Resources.RowInvalidQuantityRangeMessage,
                        _localizationService.GetValue("FileImportFailed"),
                        rowCounter,
                        distributionExcelInputDevice.Quantity,
                        quantityMaximum));
                }

                // An empty CTN here means the row was kept only because of its nonzero quantity.
                if (string.IsNullOrEmpty(distributionExcelInputDevice.PrimaryProductCtn))
                {
                    throw new InputDistributionException(string.Format(
                        TextResources.Resources.RowMissingMandatoryFieldMessage,
                        _localizationService.GetValue("FileImportFailed"),
                        rowCounter,
                        "Main CTN"));
                }

                totalCount += distributionExcelInputDevice.Quantity;
            }

            // Rows that all have CTNs but quantity 0 add up to 0 and are reported like an empty
            // device list.
            if (totalCount == 0)
            {
                throw new InputDistributionException(errorMessageMissingDevices);
            }
        }

        /// <summary>
        /// The checks run in order and the first failure throws, so the user sees one problem at a
        /// time.
        /// </summary>
        private void ValidateInputParameters(DistributionExcelInputParameters inputParameters)
        {
            if (inputParameters == null)
            {
                throw new InputDistributionException(string.Format(
                    TextResources.Resources.MissingParametersConfigurationMessage,
                    _localizationService.GetValue("FileImportFailed")));
            }

            if (string.IsNullOrEmpty(inputParameters.ProjectCountry))
            {
                throw new InputDistributionException(string.Format(
                    TextResources.Resources.FileImportMissingRequiredParameterMessage,
                    _localizationService.GetValue("FileImportFailed"),
                    "Project country / region",
                    "Parameters"));
            }

            if (string.IsNullOrEmpty(inputParameters.InstallationType))
            {
                throw new InputDistributionException(string.Format(
                    TextResources.Resources.FileImportMissingRequiredParameterMessage,
                    _localizationService.GetValue("FileImportFailed"),
                    "Installation type",
                    "Parameters"));
            }

            // Bounds are inclusive: 0 to 1600 for minimum loop length, 1 to 1064 for loops and 1
            // to 32 for panels; e.g. MinimumNumberPanels 0 or 33 throws.
            const int minimumLoopLengthMin = 0;
            const int minimumLoopLengthMax = 1600;

            // check input parameters.
            if (inputParameters.MinimumLoopLength < minimumLoopLengthMin
                || inputParameters.MinimumLoopLength > minimumLoopLengthMax)
            {
                throw new InputDistributionException(string.Format(
                    TextResources.Resources.InvalidMinimumLoopLengthMessage,
                    _localizationService.GetValue("FileImportFailed"),
                    inputParameters.MinimumLoopLength));
            }

            const int minimumNumberLoopsMin = 1;
            const int minimumNumberLoopsMax = 1064;

            if (inputParameters.MinimumNumberLoops < minimumNumberLoopsMin
                || inputParameters.MinimumNumberLoops > minimumNumberLoopsMax)
            {
                throw new InputDistributionException(string.Format(
                    TextResources.Resources.InvalidMinimumLoopsRangeMessage,
                    _localizationService.GetValue("FileImportFailed"),
                    inputParameters.MinimumNumberLoops));
            }

            const int minimumPanelsMin = 1;
            const int minimumPanelsMax = 32;

            if (inputParameters.MinimumNumberPanels < minimumPanelsMin
                || inputParameters.MinimumNumberPanels > minimumPanelsMax)
            {
                throw new InputDistributionException(string.Format(
                    TextResources.Resources.InvalidMinimumPanelRangeMessage,
                    _localizationService.GetValue("FileImportFailed"),
                    inputParameters.MinimumNumberPanels));
            }
        }

        private void TransfromEmptyInputs(IEnumerable<DistributionExcelInputDevice> inputDevices)
        {
            inputDevices.ForEach(d =>
            {
                d.PrimaryProductCtn = TransfromEmptyField(d.PrimaryProductCtn);
                d.SecondaryProductCtn = TransfromEmptyField(d.SecondaryProductCtn);
                d.RemoteIndicatorCtn = TransfromEmptyField(d.RemoteIndicatorCtn);
                d.AuxPowerSource = TransfromEmptyField(d.AuxPowerSource);
            });
        }

        private string TransfromEmptyField(string field)
        {
            var nilSymbol = "-";
            // Only an exact "-" is replaced, compared ordinally; null, " - " and any other text
            // come back unchanged.
            if (field != null && field.Equals(nilSymbol, StringComparison.Ordinal))
            {
                field = string.Empty;
            }

            return field;
        }

        private void RegisterError(string message)
        {
            // IsPaused is cleared first, then the message is registered as a blocking, modal
            // message with this handler as its source and no further detail.
            _errors.IsPaused = false;
            _errors.Register(
               this,
               message,
               null,
               ErrorTypes.BlockingError | ErrorTypes.Message | ErrorTypes.Modal);
        }

        private void RegisterError(Exception e)
        {
            // Only the message text is registered; the exception itself is not logged.
            RegisterError(e.Message);
        }

        /// <summary>
        /// The country fallback runs before the validators, so each validator sees a country that
        /// is a known English name, "Default" or "EmeaPortfolio". Each validator receives the
        /// previous one's result.
        /// </summary>
        private DistributionExcelInput TemplateContentValidator(DistributionExcelInput distributionExcelInput)
        {
            this.TemplateFallBackCountry(distributionExcelInput);
            foreach (var validator in this._validators)
            {
                distributionExcelInput = validator.Value.ValidateTemplateContent(distributionExcelInput);
            }

            return distributionExcelInput;
        }

        private void TemplateFallBackCountry(DistributionExcelInput distributionExcelInput)
        {
            string fallBackCountryName = "EmeaPortfolio";
            string countryExcel = distributionExcelInput.Parameters?.ProjectCountry ?? string.Empty;
            // Parameters is not null here because ValidateInputParameters ran first. A country is
            // kept when the English text of any CountriesList entry equals it ignoring case, or
            // when it is "Default"; anything else, such as a misspelled name, becomes
            // "EmeaPortfolio".
            if (!PropertyDefinitions.CountriesList.Any(country =>
                this._localizationService.GetValue("en", country).Equals(countryExcel, StringComparison.OrdinalIgnoreCase))
                && !countryExcel.Equals("Default", StringComparison.OrdinalIgnoreCase))
            {
                distributionExcelInput.Parameters.ProjectCountry = fallBackCountryName;
            }
        }
    }
}
