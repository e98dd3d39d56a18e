/*
 * Tells whether a panel is redundant from its redundancy property string, read either from a panel
 * node or passed in directly; both overloads share one comparison.
 */
using System;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

public static class PanelRedundancyHelper
{
    public static bool IsRedundant(Node panel)
    {
        ArgumentChecker.ThrowIfNullFast(panel);
        return PanelIsRedundant(panel.PropertyBag.GetProperty<string>(FireModelDefinitions.RedundantPanelProperty));
    }

    public static bool IsRedundant(string redundancyValue)
    {
        return PanelIsRedundant(redundancyValue);
    }

    private static bool PanelIsRedundant(string redundancyValue)
    {
        // Ordinal, case-sensitive match: only the panel or keypad redundancy value counts, so
        // empty or any other string gives false.
        if (redundancyValue.Equals(FireModelDefinitions.RedundancyViaPanelValue, StringComparison.Ordinal) ||
            redundancyValue.Equals(FireModelDefinitions.RedundancyViaKeypadValue, StringComparison.Ordinal))
        {
            return true;
        }
        return false;
    }
}
