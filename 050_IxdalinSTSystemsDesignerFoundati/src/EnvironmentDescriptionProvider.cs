/*
 * Describes the runtime environment as three name/value pairs: the OS version, the .NET runtime
 * version and the version of the assembly that defines this class. The pairs are produced lazily
 * as the result is enumerated.
 */
using System;
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp
{
    internal class EnvironmentDescriptionProvider : IEnvironmentDescriptionProvider
    {
        public IEnumerable<KeyValuePair<string, string>> RetrieveValues()
        {
            try
            {
                return RetrieveValuesInternal();
            }
            catch( InvalidOperationException )
            {
            }

            return new List<KeyValuePair<string, string>>();
        }

        private IEnumerable<KeyValuePair<string, string>> RetrieveValuesInternal()
        {
            yield return Pair( "OS", Environment.OSVersion );
            yield return Pair( ".NET", Environment.Version );
            yield return Pair( "App", GetType().Assembly.GetName().Version );
        }

        private KeyValuePair<string, string> Pair( string key, object value )
        {
            // A null value becomes an empty string, so every pair carries a non-null value.
            return new KeyValuePair<string, string>( key, value?.ToString() ?? string.Empty );
        }
    }
}
