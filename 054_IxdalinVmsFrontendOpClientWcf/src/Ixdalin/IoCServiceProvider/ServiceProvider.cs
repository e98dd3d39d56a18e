// Named-object registry of the operator client: the host registers shared services, the clients look them up.
using System;
using System.Collections.Concurrent;

namespace Ixdalin.IoCServiceProvider
{
    public static class ServiceProvider
    {
        private static readonly ConcurrentDictionary<string, object> Objects = new ConcurrentDictionary<string, object>();

        public static void Register(string name, object instance)
        {
            Objects[name] = instance ?? throw new ArgumentNullException(nameof(instance));
        }

        public static T GetObject<T>(string name) where T : class
        {
            if (Objects.TryGetValue(name, out var instance) && instance is T typed)
            {
                return typed;
            }

            throw new InvalidOperationException("No object of type " + typeof(T).Name + " is registered as '" + name + "'.");
        }
    }
}
