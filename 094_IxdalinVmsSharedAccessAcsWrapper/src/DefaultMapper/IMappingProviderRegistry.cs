/*
 * Contract for choosing a mapping provider by ACS system type.
 */
namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.DefaultMapper
{
    internal interface IMappingProviderRegistry
    {
        AcsMappingProviderBase GetMappingProvider(string acsSystemType);
    }
}
