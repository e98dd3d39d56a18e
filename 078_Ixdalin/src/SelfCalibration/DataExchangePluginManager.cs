/*
 * Loads an assembly from a file and creates one instance, through its parameterless constructor,
 * of each exported type that implements an interface with the full name of T.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Ixdalin.SelfCalibration
{
    public class DataExchangePluginManager
    {
        /// <summary>
        /// Loading data exchange plugins
        /// </summary>
        public static T[] GetPluginsFromAssembly<T>(string fileName)
            where T : class
        {
            List<T> plugins = new List<T>();
            try
            {
                Assembly assembly = Assembly.LoadFrom(fileName);
                foreach (Type type in assembly.GetExportedTypes())
                {
                    // Only interfaces are matched, so a class T yields no plugins; the as cast
                    // below drops instances whose interface of that name is not T itself.
                    Type pluginType = type.GetInterface(typeof(T).FullName, false);
                    if (pluginType != null)
                    {
                        T instance = Activator.CreateInstance(type) as T;
                        if (instance != null)
                        {
                            plugins.Add(instance);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Any exception ends the scan but keeps the instances already created; with no
            // matches, the array is empty.
            return plugins.ToArray();
        }
    }
}
