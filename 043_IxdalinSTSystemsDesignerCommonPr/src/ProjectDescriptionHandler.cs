/*
 * Keeps the project description in the scope's metadata service and flags a description longer
 * than 200 characters with a model warning. Reads go straight to the metadata service. A write
 * runs inside a runtime transaction that stores the value, re-runs the length check and reports
 * the old and new values to the change controller. Undo replays a write.
 */
using System.Linq.Expressions;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Ixdalin.ST.SystemsDesigner.Common.Projects.Imp.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Common.Projects.Imp
{
    internal class ProjectDescriptionHandler : IPropertyGetter, IPropertySetter, IPropertyInitializer
    {
        /// <summary>
        /// Limit in characters: a description of 201 characters raises the warning, and one of
        /// exactly 200 does not.
        /// </summary>
        private const int MaxLength = 200;

        private readonly IProjectMetadataService _projectMetadataService;
        private readonly IModelErrorRegister _modelErrorRegister;
        private readonly IRuntimeChangeController _changeController;
        private readonly IRuntime _runtime;

        public ProjectDescriptionHandler(IProjectMetadataService projectMetadataService, IModelErrorRegister modelErrorRegister, IRuntimeChangeController changeController, IRuntime runtime)
        {
            _projectMetadataService = projectMetadataService;
            _modelErrorRegister = modelErrorRegister;
            _changeController = changeController;
            _runtime = runtime;
        }

        /// <summary>
        /// Ignores both arguments, because the value comes from the metadata service of the current
        /// lifetime scope.
        /// </summary>
        public object GetValue(Node node, PropertyDefinition propertyDefinition)
        {
            return _projectMetadataService.ProjectDescription;
        }

        public void Initialize(Node node, PropertyDefinition propertyDefinition, bool loading, SearchContext context)
        {
            CheckLength(node, propertyDefinition);
        }

        /// <summary>
        /// Always returns true. A non-string newValue becomes null through the as cast and is
        /// stored that way, while the change record still carries the raw newValue.
        /// </summary>
        public bool SetValue(Node node, PropertyDefinition propertyDefinition, object newValue)
        {
            ArgumentChecker.ThrowIfNull(() => propertyDefinition);
            _runtime.DoTransactionInCurrent(
                c =>
                    {
                        // Captured before the update so the recorded property change holds the
                        // previous value.
                        var value = _projectMetadataService.ProjectDescription;
                        var newStringValue = newValue as string;
                        _projectMetadataService.ChangeProjectDescription(newStringValue);
                        // Checked after the update so the warning reflects the text now stored.
                        CheckLength(node, propertyDefinition); 
                        _changeController.PropertyChanged(new RuntimeChangeProperty(node, propertyDefinition.PropertyId, value, newValue), c);
                    },
                "SetValue");

            return true;
        }

        /// <summary>
        /// Replays the change through SetValue, so the restore runs in its own transaction and is
        /// itself reported as a property change.
        /// </summary>
        public void Undo(RuntimeChangeProperty change, object valueToSet, bool undo, PropertyDefinition propertyDefinition)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            SetValue(change.Node, propertyDefinition, valueToSet);
        }

        /// <summary>
        /// Unregisters first so that a warning left by an earlier, longer value disappears once the
        /// text is shortened. A null description compares as false and raises nothing.
        /// </summary>
        private void CheckLength(Node node, PropertyDefinition propertyDefinition)
        {
            _modelErrorRegister.Unregister(node, nameof(ProjectDescriptionHandler));

            if (_projectMetadataService.ProjectDescription?.Length > MaxLength)
            {
                _modelErrorRegister.Register(node, propertyDefinition.PropertyId, nameof(ProjectDescriptionHandler), string.Format(Resources.StringTooLongWarningMessage, MaxLength), ErrorTypes.Warning | ErrorTypes.Manual | ErrorTypes.CanBeEditedInProject);
            }
        }
    }
}
