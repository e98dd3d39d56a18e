namespace Ixdalin.ST.SystemsDesigner.Common.UI.Model
{
    /// <summary>
    /// State of a container queued for removal by ModelVirtualizingPanel.
    /// </summary>
    internal enum CleanupState
    {
        ReadyToCleanup,
        ProcessingCleanup,
        Skip
    }
}
