/*
 * View model for a system drawing that switches between a networking view and a default view by
 * template name. Setting the template pushes matching template and attribute names into the
 * legend, and the localized title follows the same choice. Root comes from the runtime, and
 * networking items come from an optional service. Refresh re-raises change notifications and, in
 * the networking view only, updates the networking items before refreshing the legend.
 */
using System.Collections.Generic;
using System.ComponentModel;

using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Foundation;


namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
  internal class SystemDrawingContentViewModel : IDrawingModel, INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler? PropertyChanged;

    readonly IProjectMetadataService _projectMetadataService;
    readonly DrawingLegendViewModel _legend;
    IRuntime _runtime;
    string _templateName;
    /// <summary>
    /// Optional; when it is null, NetworkingItems is null and Refresh skips the item update.
    /// </summary>
    NetworkingService? _networkingService;
    private readonly ILocalizationService _localizationService;
    private readonly ILanguageService _languageService;


    /// <summary>
    /// Only runtime is null-checked; the other dependencies are stored as given.
    /// </summary>
    public SystemDrawingContentViewModel(IRuntime runtime, IProjectMetadataService projectMetadataService, DrawingLegendViewModel legend, NetworkingService? networkingService, ILocalizationService localizationService, ILanguageService languageService)
    {
      ArgumentChecker.ThrowIfNullFast(runtime);

      _runtime = runtime;
      _legend = legend;
      _projectMetadataService = projectMetadataService;
      _networkingService = networkingService;
      _localizationService = localizationService;
      _languageService = languageService;
    }

    public string TemplateName
    {
      get => _templateName;
      // Assign a value before reading TemplateDisplayName or calling Refresh, since both call
      // Equals on TemplateName.
      set
      {
        _templateName = value;
        Legend.TemplateName = _templateName;
        // Ordinal match: only the exact networking template name picks the networking pair, and
        // any other value, including one differing only in case, gets the default pair.
        if (TemplateName.Equals(FireModelDefinitions.DrawingViewTemplateNameNetworkingView, System.StringComparison.Ordinal))
        {
          Legend.LegendTemplateAttributeName = FireModelDefinitions.DrawingNetworkingLegendTemplateAttribute;
          TemplateAttributeName = "NetworkingViewTemplate";
        }
        else
        {
          Legend.LegendTemplateAttributeName = "DrawingLegendViewTemplate";
          TemplateAttributeName = "ViewTemplate";
        }
        // Only TemplateName is announced; listeners bound to TemplateAttributeName are not
        // notified here.
        this.Notify(PropertyChanged, nameof(TemplateName));
      }
    }

    public string TemplateDisplayName
    {
      get
      {
        // The same test picks the resource key, which is looked up for the current language on
        // every read.
        return _localizationService.GetValue(_languageService.CurrentLanguage.Key, TemplateName.Equals(FireModelDefinitions.DrawingViewTemplateNameNetworkingView, System.StringComparison.Ordinal) ? "NetworkingViewTitle" : "TreeViewTitle");
      }
    }

    public string DrawingViewTemplateNameNetworkingView => FireModelDefinitions.DrawingViewTemplateNameNetworkingView;

    public string TemplateAttributeName { get; set; }

    public IEnumerable<Node>? NetworkingItems => _networkingService?.Items;


    public Node Root => _runtime.Root;


    public IDrawingLegend Legend => _legend;


    public string Header => "SystemDrawingTabCaption";

    public string ProjectName => _projectMetadataService.ProjectName;

    public void Refresh()
    {
      this.Notify(PropertyChanged, nameof(Root));
      this.Notify(PropertyChanged, nameof(TemplateName));
      this.Notify(PropertyChanged, nameof(TemplateDisplayName));
      // The networking items are updated only in the networking view, after the notifications have
      // been raised.
      if (TemplateName.Equals(FireModelDefinitions.DrawingViewTemplateNameNetworkingView, System.StringComparison.Ordinal))
      {
        _networkingService?.UpdateItems();
      }
      _legend.Refresh();
    }
  }
}
