using System;
using System.Collections.Generic;
using Ixdalin.ST.SystemsDesigner.Foundation.Imp;
using Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model;

namespace Ixdalin.ST.SystemsDesigner.Common.Projects
{
    /// <summary>
    /// Class emulating the data shared in the Distribution Excel input spreadsheet:
    /// </summary>
    public class DistributionExcelInput
    {
        /// <summary>
        /// Input parameters
        /// </summary>
        public DistributionExcelInputParameters Parameters { get; set; }

        /// <summary>
        /// The input devices
        /// </summary>
        public IEnumerable<DistributionExcelInputDevice> Devices { get; set; }

        /// <summary>
        /// The about info
        /// </summary>
        public DistributionExcelInputAbout About { get; set; }
    }

    /// <summary>
    /// Class emulating the data shared in the Distribution Excel input spreadsheet: About
    /// </summary>
    public class DistributionExcelInputAbout
    {
        /// <summary>
        /// Sheet name About
        /// </summary>
        public const string SpreadsheetName = "About";

        /// <summary>
        /// Version field name
        /// </summary>
        public const string VersionName = "Version";

        /// <summary>
        /// Version of the excel file
        /// </summary>
        [ExcelInputField(VersionName)]
        public string Version { get; set; }
    }

    /// <summary>
    /// Class emulating the data shared in the Distribution Excel input spreadsheet: Devices
    /// </summary>
    public class DistributionExcelInputDevice
    {
        /// <summary>
        /// Sheet name Devices
        /// </summary>
        public const string SpreadsheetName = "Devices";

        /// <summary>
        /// Category field name.
        /// </summary>
        public const string CategoryName = "Category";

        /// <summary>
        /// Quantity field name.
        /// </summary>
        public const string QuantityName = "Quantity";

        /// <summary>
        /// Primary product field name.
        /// </summary>
        public const string PrimaryProductName = "Main product";

        /// <summary>
        /// Primary product ctn field name.
        /// </summary>
        public const string PrimaryProductCtnName = "Main CTN";

        /// <summary>
        /// Secondary product field name.
        /// </summary>
        public const string SecondaryProductName = "Additional product (e.g. base, signaling device)";

        /// <summary>
        /// Secondary product ctn field name.
        /// </summary>
        public const string SecondaryProductCtnName = "Additional CTN";

        /// <summary>
        /// AUX power source field name.
        /// </summary>
        public const string AuxPowerSourceName = "AUX power supply source";

        /// <summary>
        /// Remote indicator field name.
        /// </summary>
        public const string RemoteIndicatorName = "Remote indicator";

        /// <summary>
        /// Remote indicator ctn field name.
        /// </summary>
        public const string RemoteIndicatorCtnName = "Remote indicator CTN";

        /// <summary>
        /// The category of the device
        /// </summary>
        [ExcelInputField(CategoryName)]
        public string Category { get; set; }

        /// <summary>
        /// Quantity of the devices
        /// </summary>
        [ExcelInputField(QuantityName)]
        public int Quantity { get; set; }

        /// <summary>
        /// The name of the main product
        /// </summary>
        [ExcelInputField(PrimaryProductName)]
        public string PrimaryProduct { get; set; }

        /// <summary>
        /// The CTN of the main product
        /// </summary>
        [ExcelInputField(PrimaryProductCtnName)]
        public string PrimaryProductCtn { get; set; }

        /// <summary>
        /// The name of the additional product
        /// </summary>
        [ExcelInputField(SecondaryProductName)]
        public string SecondaryProduct { get; set; }

        /// <summary>
        /// The CTN of the additional product
        /// </summary>
        [ExcelInputField(SecondaryProductCtnName)]
        public string SecondaryProductCtn { get; set; }

        /// <summary>
        /// The name of the AUX power supply source
        /// </summary>
        [ExcelInputField(AuxPowerSourceName)]
        public string AuxPowerSource { get; set; }

        /// <summary>
        /// The remote indicator
        /// </summary>
        [ExcelInputField(RemoteIndicatorName)]
        public string RemoteIndicator { get; set; }

        /// <summary>
        /// The CTN of the remote indicator
        /// </summary>
        [ExcelInputField(RemoteIndicatorCtnName)]
        public string RemoteIndicatorCtn { get; set; }
    }

    /// <summary>
    /// Class emulating the data shared in the Distribution Excel input spreadsheet: Parameters
    /// </summary>
    public class DistributionExcelInputParameters
    {
        /// <summary>
        /// Sheet name Parameters
        /// </summary>
        public const string SpreadsheetName = "Parameters";

        /// <summary>
        /// Project country /region field name.
        /// </summary>
        public const string ProjectCountryName = "Project country / region";

        /// <summary>
        /// Installation type field name.
        /// </summary>
        public const string InstallationTypeName = "Installation type";

        /// <summary>
        /// Minimum number of loops field name.
        /// </summary>
        public const string MinimumNumberLoopsName = "Loops (minimum)";

        /// <summary>
        /// Minimum number of panels field name.
        /// </summary>
        public const string MinimumNumberPanelsName = "Panels (minimum)";

        /// <summary>
        /// Loop cable length (minimum, meters) field name.
        /// </summary>
        public const string MinimumLoopLengtName = "Loop cable length (minimum, meters)";

        /// <summary>
        /// The country/region of the project
        /// </summary>
        [ExcelInputField(ProjectCountryName)]
        public string ProjectCountry { get; set; }

        /// <summary>
        /// The installation type
        /// </summary>
        [ExcelInputField(InstallationTypeName)]
        public string InstallationType { get; set; }

        /// <summary>
        /// Minimum number of loops
        /// </summary>
        [ExcelInputField(MinimumNumberLoopsName)]
        public int MinimumNumberLoops { get; set; }

        /// <summary>
        /// Minimum number of panels
        /// </summary>
        [ExcelInputField(MinimumNumberPanelsName)]
        public int MinimumNumberPanels { get; set; }

        /// <summary>
        /// Minimum cable length for the loop
        /// </summary>
        [ExcelInputField(MinimumLoopLengtName)]
        public int MinimumLoopLength { get; set; }
    }
}
