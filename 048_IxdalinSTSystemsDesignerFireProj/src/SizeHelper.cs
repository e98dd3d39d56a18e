/*
 * Combines WPF Size values per axis. Sum, AppendHorizontally, AppendVertically and CombineMaximums
 * each choose a sum or a maximum for heights and for widths, then pass those choices to
 * AgregateSizes. Substract takes the per-axis difference, floored at zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

public static class SizeHelper
{
    #region Public methods

    public static Size Sum(params Size[] sizes)
    {
        return AgregateSizes(hs => hs.Sum(), ws => ws.Sum(), sizes);
    }

    public static Size AppendHorizontally(params Size[] sizes)
    {
        // Side by side: widths add and the tallest height wins, so (50,40) and (90,0) give
        // (140,40).
        return AgregateSizes(hs => hs.Max(), ws => ws.Sum(), sizes);
    }

    public static Size AppendVertically(params Size[] sizes)
    {
        return AgregateSizes(hs => hs.Sum(), ws => ws.Max(), sizes);
    }

    public static Size CombineMaximums(params Size[] sizes)
    {
        return AgregateSizes(hs => hs.Max(), ws => ws.Max(), sizes);
    }

    public static Size Substract(Size size1, Size size2)
    {
        double w = Math.Max(0, size1.Width - size2.Width);
        // Each axis is clamped separately, so (50,40) minus (90,0) gives (0,40), not a negative
        // width.
        double h = Math.Max(0, size1.Height - size2.Height);
        return new Size(w, h);
    }

    #endregion Public methods

    #region Private methods

    private static Size AgregateSizes(Func<IEnumerable<double>, double> heightsAgregator
            , Func<IEnumerable<double>, double> widthsAgregator, params Size[] sizes)
    {
        // Max throws on an empty sequence, so an empty array yields (0,0) without calling either
        // aggregator.
        var height = sizes.Length != 0
                ? heightsAgregator(sizes.Select(s => s.Height))
                : 0;
        var width = sizes.Length != 0
                ? widthsAgregator(sizes.Select(s => s.Width))
                : 0;
        return new Size(width, height);
    }

    #endregion Private methods
}
