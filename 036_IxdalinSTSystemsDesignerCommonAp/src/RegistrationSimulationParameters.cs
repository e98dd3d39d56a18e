/*
 * Shared string keys and names for registration simulation settings, kept as constants so every
 * user reads identical values.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI;

public static class RegistrationSimulationParameters
{
    public const string ComputerId = "CompId";
    public const string SimulationConfigKey = "SimulationData";
    public const string RealInstanceName = "RealInstance";
    public const string SimulatorName = "Simulator";
}
