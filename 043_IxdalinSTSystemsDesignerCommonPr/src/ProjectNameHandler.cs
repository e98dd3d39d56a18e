/*
 * Keeps the project name property of the model in step with the project name held by the metadata
 * service. Reads return a cached name, filling it from the service on first use. Writes ask the
 * service to change the name inside a transaction. The service's change event refreshes the cache,
 * raises change notifications on the runtime root and records the change. Errors are registered
 * under this class's name, so each check clears the earlier entry first.
 */
using System;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects.Imp.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Projects.Imp
{
  internal class ProjectNameHandler : IPropertyGetter, IPropertySetter, IPropertyInitializer
  {
    /// <summary>
    /// Names longer than this get a warning from CheckLength, not a rejection.
    /// </summary>
    private const int MaxLength = 45;
    private readonly IProjectMetadataService _projectMetadataService;
    private readonly IModelErrorRegister _modelErrorRegister;
    private readonly IRuntimeChangeController _changeController;
    private readonly IRuntime _runtime;
    /// <summary>
    /// Cached copy of the service's name; null until GetValue initializes it or a name change event
    /// arrives.
    /// </summary>
    private string _projectName;

    public ProjectNameHandler(
      IProjectMetadataService projectMetadataService,
      IModelErrorRegister modelErrorRegister,
      IRuntimeChangeController changeController,
      IRuntime runtime)
    {
      _changeController = changeController;
      _runtime = runtime;
      _projectMetadataService = projectMetadataService;
      _projectMetadataService.MetadataChanged += OnProjectMetadataChanged;
      _modelErrorRegister = modelErrorRegister;
    }

    public object GetValue(Node node, PropertyDefinition propertyDefinition)
    {
      // A null cache triggers Initialize with loading false and no search context; if the service
      // has no name, the cache stays null.
      if (_projectName == null)
      {
        // for import node has id, but no runtime
        Initialize(node, propertyDefinition, false, null);
      }

      return _projectName;
    }

    public void Initialize(
      Node node,
      PropertyDefinition propertyDefinition,
      bool loading,
      SearchContext context)
    {
      var prop = _projectMetadataService?.ProjectName;
      if (prop != null)
      {
        SetValue(node, propertyDefinition, prop);
      }

      // Runs even when no name was set, so any earlier warning for this node is cleared.
      CheckLength(node, propertyDefinition);
    }

    public bool SetValue(Node node, PropertyDefinition propertyDefinition, object newValue)
    {
      ArgumentChecker.ThrowIfNull(() => node);
      ArgumentChecker.ThrowIfNull(() => propertyDefinition);

      // The cache takes the service's current name, not newValue; a new name reaches the cache
      // only through OnProjectMetadataChanged.
      _projectName = _projectMetadataService.ProjectName;
      node.RuntimeContext.Runtime.DoTransactionInCurrent(
        c =>
        {
          _projectMetadataService.TryChangeProjectName(newValue as string);
        },
        "SetValue");
      return true;
    }

    public void Undo(RuntimeChangeProperty change, object valueToSet, bool undo, PropertyDefinition propertyDefinition)
    {
      // Non-string values, including null, are ignored.
      if (valueToSet is string)
      {
        ArgumentChecker.ThrowIfNullFast(change);
        SetValue(change.Node, propertyDefinition, valueToSet);
      }
    }

    private void OnProjectMetadataChanged(object sender, EventArgs<ProjectMetadataChanges> e)
    {
      if (e.Value.HasFlag(ProjectMetadataChanges.Name))
      {
        var oldValue = _projectName;
        _projectName = _projectMetadataService.ProjectName;

        // call raising outside transaction to avoid problems with rule execution outside of valid transaction scope
        _runtime.Root.PropertyBag.RaiseChanged(ProjectPropertyDefinitions.ProjectName);
        var node = _runtime.Root;
        var propertyDefinition = _runtime.Root.RuntimeContext.PropertyService.GetPropertyDefinition(ProjectPropertyDefinitions.ProjectName, node);
        node.RuntimeContext.Runtime.DoTransactionInCurrent(
          c =>
          {
            // The cache was just copied from the service, so the first test normally holds, and
            // TryChangeProjectName runs only if the service's value changed in between.
            if (_projectName == _projectMetadataService.ProjectName || _projectMetadataService.TryChangeProjectName(_projectName))
            {
              node.PropertyBag.RaiseChanged(propertyDefinition.PropertyId);
              CheckLength(node, propertyDefinition);
            }
            else
            {
              _modelErrorRegister.Unregister(node, nameof(ProjectNameHandler));
              _modelErrorRegister.Register(node, propertyDefinition.PropertyId, nameof(ProjectNameHandler), Resources.InvalidProjectNameErrorMessage, ErrorTypes.Property | ErrorTypes.Settings);
            }

            // Recorded in both branches with the names before and after this event, so the change
            // controller also sees a change that was rejected.
            _changeController.PropertyChanged(new RuntimeChangeProperty(node, propertyDefinition.PropertyId, oldValue, _projectName, false), c);
          },
          "ImmediateSavingTransactionName");
      }
    }

    private void CheckLength(Node node, PropertyDefinition propertyDefinition)
    {
      _modelErrorRegister.Unregister(node, nameof(ProjectNameHandler));
      // A 46-character name exceeds 45 and gets a warning; a null name compares false and gets
      // none.
      if (_projectName?.Length > MaxLength)
      {
        _modelErrorRegister.Register(node, propertyDefinition.PropertyId, nameof(ProjectNameHandler), string.Format(Resources.StringTooLongWarningMessage, MaxLength), ErrorTypes.Property | ErrorTypes.Warning);
      }
    }
  }
}
