/*
 * Picks the mapping provider for an ACS system type from a dictionary supplied at construction,
 * falling back to the dictionary's first value with a warning when the type has no entry.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.DefaultMapper
{
    using log4net;

    internal class MappingProviderRegistry : IMappingProviderRegistry
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(MappingProviderRegistry));

        private readonly Dictionary<string, AcsMappingProviderBase> mappingProviders;

        public MappingProviderRegistry(Dictionary<string, AcsMappingProviderBase> mappingProviders)
        {
            this.mappingProviders = mappingProviders;
        }

        public AcsMappingProviderBase GetMappingProvider(string acsSystemType)
        {
            // A null key makes ContainsKey throw.
            if (mappingProviders.ContainsKey(acsSystemType))
            {
                return mappingProviders[acsSystemType];
            }

            // On an empty dictionary this yields null, which is logged as "<null>" and returned to
            // the caller.
            var fallbackProvider = mappingProviders.Values.FirstOrDefault();

            Logger.WarnFormat(
                "No appropriate mapping provider found for ACS system with id '{0}'. " +
                "Using default mapping provider '{1}'.",
                acsSystemType,
                fallbackProvider?.GetType().ToString() ?? "<null>");

            return fallbackProvider;
        }
    }
}
