using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace Ixdalin.Frontend.Framework.Wpf.Utilities
{
    /// <summary>
    /// Provides convenience methods to load resource dictionaries.
    /// </summary>
    public static class ResourceDictionaryHelper
    {
        /// <summary>
        /// Loads a resource dictionary from the provided rsource path.
        /// </summary>
        /// <param name="resourcePath">Path to the resource within the assembly.</param>
        /// <param name="assemblyName">The short name of the assembly. Note: If the assembly name is null or empty, the assembly name of the calling assembly is used.</param>
        /// <returns>Returns the loaded resource dictionary.</returns>
        public static ResourceDictionary FromPath(string resourcePath, string assemblyName)
        {
            // A null or empty name falls back to the assembly that called this method, so a
            // resource path alone resolves against the caller's own assembly.
            if (String.IsNullOrEmpty(assemblyName))
            {
                assemblyName = Assembly.GetCallingAssembly().GetName().Name;
            }

            return new ResourceDictionary { Source = new Uri("pack://application:,,,/" + assemblyName + ";Component/" + resourcePath) };
        }

        /// <summary>
        /// Loads a resource dictionary from the provided rsource path.
        /// This overload supports a combined path and assembly name value seperated by a comma.
        /// </summary>
        /// <param name="path">Syntax: &lt;resourcePath>[, &lt;assemblyName>]</param>
        /// <returns>Returns the loaded resource dictionary.</returns>
        /// <exception cref="FormatException">Thrown if path format is invalid.</exception>
        public static ResourceDictionary FromPath(string path)
        {
            // "Themes/Colors.xaml, MyAssembly" splits into two trimmed parts; more than one comma
            // gives three or more parts and is rejected below.
            string[] splittedPath = path?.Split(',').Select(s => s.Trim()).ToArray();

            if (splittedPath == null || splittedPath.Length > 2)
            {
                throw new FormatException("Invalid format for path to resource. Syntax: <resourcePath>[, <assemblyName>]");
            }

            string resourcePath = splittedPath.ElementAtOrDefault(0);
            // The calling assembly is read here, not in the other overload, because calling that
            // overload would make this assembly the caller.
            string assemblyName = splittedPath.ElementAtOrDefault(1) ?? Assembly.GetCallingAssembly().GetName().Name;

            return FromPath(resourcePath, assemblyName);
        }
    }
}
