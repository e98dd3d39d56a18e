/*
 * Wraps a configuration value of type T, read once at construction through Get<T>() and keyed by
 * T's name; later changes are not picked up.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp
{
    internal class ConfigurationParameter<T> : IConfigurationParameter<T> where T : new()
    {
        public ConfigurationParameter( IConfiguration config )
        {
            Value = config.Get<T>();
        }

        public T Value
        {
            get; private set;
        }
    }
}
