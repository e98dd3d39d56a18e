/*
 * Upgrades project files whose version is "4.1" or older by converting the redundant panel
 * property from a boolean to the redundancy values. "true" in any letter case becomes
 * RedundancyViaPanelValue, and "false" becomes RedundancyNoneValue. Any other value, a missing
 * property, and newer files are all left as they are.
 */
using System;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using static Ixdalin.ST.SystemsDesigner.Foundation.ArgumentChecker;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

public class PanelRedundancyStorageValidator : IStorageValidator
{
    private const string VersionUntilNeedsValidation = "4.1";

    private readonly IProjectFileHandler _projectFileHandler;

    public PanelRedundancyStorageValidator(IProjectFileHandler projectFileHandler)
    {
        _projectFileHandler = projectFileHandler;
    }

    public Storage ValidateStorage(Storage storage, IRuntimeContext context)
    {
        Foundation.ArgumentChecker.ThrowIfNullFast(storage);
        Foundation.ArgumentChecker.ThrowIfNullFast(context);

        if (_projectFileHandler.IsFileOlderOrEqualThanVersion(VersionUntilNeedsValidation, out string _))
        {
            foreach (NodeStorage nodeStorage in storage.Nodes)
            {
                UpdateStorageIfRedundancyIsInconsistent(nodeStorage);
            }
        }

        return storage;
    }

    private void UpdateStorageIfRedundancyIsInconsistent(NodeStorage nodeStorage)
    {
        // Only the first property with the redundant panel id is considered.
        PropertyBagStorageProperty redundantPanelProperty = nodeStorage.PropertyBagStorage.Properties
            .FirstOrDefault(p => p.PropertyId == FireModelDefinitions.RedundantPanelProperty);

        if (IsSavedAsBoolean(redundantPanelProperty))
        {
            // IsSavedAsBoolean has already confirmed the value is true or false, so this branch
            // chooses between the two redundancy values.
            redundantPanelProperty.Value = IsTrue(redundantPanelProperty, true) 
                ? FireModelDefinitions.RedundancyViaPanelValue 
                : FireModelDefinitions.RedundancyNoneValue;
        }
    }

    private bool IsSavedAsBoolean(PropertyBagStorageProperty property)
    {
        // A null property returns false and is never dereferenced.
        if (property != null && (IsTrue(property, true) || IsTrue(property, false)))
        {
            return true;
        }

        return false;
    }

    private bool IsTrue(PropertyBagStorageProperty property, bool boolValue)
    {
        // Compares the value's text with "True" or "False" ignoring case, so "TRUE" matches true.
        return string.Equals(property.Value.ToString(), boolValue.ToString(), StringComparison.OrdinalIgnoreCase);
    }
}
