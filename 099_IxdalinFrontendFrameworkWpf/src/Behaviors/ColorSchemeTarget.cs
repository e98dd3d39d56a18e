namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    /// <summary>
    /// Five states with three targets each take the implicit values 0 (DefaultBackground) to 14
    /// (DisabledBorder). FocusBorder is pinned to 100, so its value stays the same when states are
    /// added.
    /// </summary>
    public enum ColorSchemeTarget
    {
        // Background
        DefaultBackground,
        // Foreground
        DefaultForeground,
        // Border
        DefaultBorder,
        // Background
        HoveredBackground,
        // Foreground
        HoveredForeground,
        // Border
        HoveredBorder,
        // Background
        PressedBackground,
        // Foreground
        PressedForeground,
        // Border
        PressedBorder,
        // Background
        FocusedBackground,
        // Foreground
        FocusedForeground,
        // Border
        FocusedBorder,
        // Background
        DisabledBackground,
        // Foreground
        DisabledForeground,
        // Border
        DisabledBorder,
        // Border
        FocusBorder = 100
    }
}
