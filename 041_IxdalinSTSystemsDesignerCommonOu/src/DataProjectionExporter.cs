/*
 * Exports the current data projection to an Excel file built from a grid template. Export asks the
 * user for a target file, fills the template's header placeholders and writes one row per
 * projection item. The report builder calls back into GetPropertyValue for each cell and into
 * GetColumns for the column layout. A null item placed before the real items makes the first row a
 * header row, and GetPropertyValue then picks the header templates for it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Output.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Common.UI.Utilities;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Output.UI;

internal class DataProjectionExporter : 
  BaseExporter,
  ItemPropertiesHandler<ProjectionItem>,
  IDataProjectionExporter,
  IColumnProvider
{
  /// <summary>
  /// These six strings name template cells whose styling the builder applies. They must match both
  /// the array passed in Export and the Template values set in GetPropertyValue.
  /// </summary>
  public const string HeaderTemplate = "[Column_Header]";
  public const string GroupTemplate = "[Column_Group]";
  public const string NodeTemplate = "[Column_Node]";
  public const string GroupingHeaderTemplate = "[Grouping_Header]";
  public const string GroupingGroupTemplate = "[Grouping_Group]";
  public const string GroupingNodeTemplate = "[Grouping_Node]";
  /// <summary>
  /// Scales a property's DataProjectionWidth into a column width; for example, a width of 100
  /// becomes 20.
  /// </summary>
  private const double ColumnWidthFactor = 0.2;
  private const string ExcelSheetName = "Sheet1";
  /// <summary>
  /// Relative to the executing assembly's directory, not to the working directory.
  /// </summary>
  private const string TemplateFileName = "..\\Resources\\ExportTemplates\\Grid_Template.xlsx";
  protected readonly IProjectMetadataService _projectMetadataService;
  private readonly IOutputUserInteractionService _outputUserInteractionService;
  private readonly IOutputReportBuilderFactory _reportBuilderFactory;
  private readonly ILanguageService _languageService;
  private readonly ILocalizationService _localizationService;
  /// <summary>
  /// Lazy, so the projection service is resolved only when Service or Export first reads Value.
  /// </summary>
  private readonly Lazy<IDataProjectionService> _dataProjectionService;
  private readonly string _fileFilter = Resources.ExcelFileExtension + " (*.xlsx)|*.xlsx";

  public DataProjectionExporter(
    IOutputUserInteractionService outputUserInteractionService,
    IErrorRegistry errorsRegistry,
    IProjectMetadataService projectMetadataService,
    IOutputReportBuilderFactory reportBuilderFactory,
    ILanguageService languageService,
    ILocalizationService localizationService,
    IConfiguration configuration,
    Lazy<IDataProjectionService> dataProjectionService)
    : base(configuration, errorsRegistry, outputUserInteractionService)
  {
    this._outputUserInteractionService = outputUserInteractionService;
    this._reportBuilderFactory = reportBuilderFactory;
    this._languageService = languageService;
    this._projectMetadataService = projectMetadataService;
    this._localizationService = localizationService;
    this._dataProjectionService = dataProjectionService;
  }

  public IDataProjectionService Service => this._dataProjectionService.Value;

  public void Export()
  {
    // The localized template name is passed to GetOutputFileName along with the project name.
    string templateName = this._localizationService.GetValue(this._dataProjectionService.Value.LanguageCode, this._dataProjectionService.Value.CurrentTemplate.Id);
    string outputFileName;
    // A null file name ends the export before any file is written.
    if ((outputFileName = this.GetOutputFileName(this._projectMetadataService.ProjectName, templateName, this._fileFilter)) == null)
      return;
    try
    {
      string newFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), TemplateFileName);
      // The builder is disposed by the using block even if writing or saving throws.
      using (IOutputReportBuilder outputReportBuilder = this._reportBuilderFactory.Create(this.Service.LanguageCode, string.Empty, ExcelSheetName, newFilePath))
      {
        outputReportBuilder.ReplacePlaceHolders(this.GetPlaceHoldersMapping());
        // The leading null produces the header row. With three projection items, four rows are
        // written: the header, then the three items in Service.List order.
        OutputData<ProjectionItem> data = new OutputData<ProjectionItem>(Enumerable.Repeat<ProjectionItem>((ProjectionItem) null, 1).Concat<ProjectionItem>((IEnumerable<ProjectionItem>) this.Service.List), (IEnumerable<GroupedOutputData<ProjectionItem>>) null, (ItemPropertiesHandler<ProjectionItem>) this);
        outputReportBuilder.WriteOutputData<ProjectionItem>(data, 0, (string) null, (string) null, (string) null, new string[6]
        {
          "[Column_Header]",
          "[Column_Group]",
          "[Column_Node]",
          "[Grouping_Header]",
          "[Grouping_Group]",
          "[Grouping_Node]"
        }, this);
        outputReportBuilder.SaveTo(outputFileName);
        this.OpenFile(outputFileName);
      }
    }
    catch (IOException ex)
    {
      // Only IOException is caught and registered as a save failure; other exceptions propagate to
      // the caller.
      this.ErrorsRegistry.Register((object) this, string.Format(Resources.FailedToSaveFile, outputFileName), (object) ex, ErrorTypes.SaveFailure, (IErrorContext) null, "Export");
    }
  }

  /// <summary>
  /// A null placeholder selects the first column, which is treated as the grouping column. Any
  /// other placeholder must match the PropertyId of some ProjectionColumnProperty, or First throws
  /// InvalidOperationException.
  /// </summary>
  public object GetPropertyValue(
    string propertyPlaceHolder,
    ProjectionItem item,
    string language)
  {
    ProjectionColumn projectionColumn = propertyPlaceHolder == null ? this.Service.Columns.First<ProjectionColumn>() : this.Service.Columns.OfType<ProjectionColumnProperty>().First<ProjectionColumnProperty>((Func<ProjectionColumnProperty, bool>) (s => s.Property.PropertyId == propertyPlaceHolder));
    if (item == null)
      return (object) new CellInfo()
      {
        // In the header row a property column uses the column-header template, and any other
        // column type uses the grouping-header template.
        Template = projectionColumn is ProjectionColumnProperty ? "[Column_Header]" : "[Grouping_Header]",
        Value = projectionColumn.DisplayName
      };
    if (item is ProjectionNode projectionNode)
    {
      // A node has no value in the grouping column, so it gets an empty Grouping_Node cell.
      if (!(projectionColumn is ProjectionColumnProperty columnProperty))
        return (object) new CellInfo()
        {
          Template = "[Grouping_Node]",
          Value = string.Empty
        };
      string empty = string.Empty;
      ProjectionPropertyDescriptor propertyDescriptor;
      // The cell stays empty when the node has no value for the property, the descriptor is null,
      // or it is disabled. Otherwise the definition's formatter renders the value in the service's
      // language.
      if (projectionNode.Values.TryGetValue(columnProperty.Property, out propertyDescriptor) && propertyDescriptor != null && propertyDescriptor.Enabled)
        empty = propertyDescriptor.Definition.Definition.Definition.Formatter.GetString(propertyDescriptor.Definition.Definition.Definition, this.Service.LanguageCode, propertyDescriptor.Value);
      return (object) new CellInfo()
      {
        Template = "[Column_Node]",
        Value = empty
      };
    }
    // Any item that is neither null nor a ProjectionNode is assumed to be a ProjectionGroup, and
    // the cast throws otherwise.
    ProjectionGroup projectionGroup = (ProjectionGroup) item;
    if (!(projectionColumn is ProjectionColumnProperty key))
    {
      // Indents by two spaces per level; a group at Level 2 named X becomes four spaces followed
      // by X.
      string indentedName = new string(' ', projectionGroup.Level * 2) + projectionGroup.DisplayName;
      return (object) new CellInfo()
      {
        Template = "[Grouping_Group]",
        Value = indentedName
      };
    }
    string empty1 = string.Empty;
    ProjectionAggregator projectionAggregator;
    // A group cell shows the aggregator's Info for the property, or an empty string when there is
    // no aggregator.
    if (projectionGroup.Aggregators.TryGetValue(key.Property, out projectionAggregator) && projectionAggregator != null)
      empty1 = projectionAggregator.Info;
    return (object) new CellInfo()
    {
      Template = "[Column_Group]",
      Value = empty1
    };
  }

  public ColumnInfo[] GetColumns()
  {
    return this.Service.Columns.Select<ProjectionColumn, ColumnInfo>(new Func<ProjectionColumn, ColumnInfo>(this.ConvertProjectionColumnInfo)).ToArray<ColumnInfo>();
  }

  private ColumnInfo ConvertProjectionColumnInfo(ProjectionColumn column)
  {
    ColumnInfo projectionColumnInfo = new ColumnInfo();
    // Columns that are not ProjectionColumnProperty get a ColumnInfo whose Id and Width are left
    // at their defaults.
    if (column is ProjectionColumnProperty projectionColumnProperty)
    {
      ProjectionPropertyDefinition property = projectionColumnProperty.Property;
      projectionColumnInfo.Id = property.PropertyId;
      projectionColumnInfo.Width = (double) property.Definition.TemplateDefinition.DataProjectionWidth * ColumnWidthFactor;
    }
    return projectionColumnInfo;
  }

  private System.Collections.Generic.Dictionary<string, string> GetPlaceHoldersMapping()
  {
    return new System.Collections.Generic.Dictionary<string, string>()
    {
      ["[ProjectName]"] = this.Localize("ReportProjectName"),
      ["[GenerationDate]"] = this.Localize("GenerationDate"),
      ["[ProjectName_Value]"] = this._projectMetadataService.ProjectName,
      ["[GenerationDate_Value]"] = DateTime.Today.ToString("d")
    };
  }

  private string Localize(string key)
  {
    return this._localizationService.GetValue(this.Service.LanguageCode, key);
  }
}
