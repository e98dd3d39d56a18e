namespace Ixdalin.VALVOZA.MAP5000.Client.Configurations;

/// <summary>Settings of the panel connections (section "PanelOptions").</summary>
public sealed class PanelOptions
{
    /// <summary>The least time between two requests to the same panel.</summary>
    public int CallRateDelayInMs { get; set; }
}
