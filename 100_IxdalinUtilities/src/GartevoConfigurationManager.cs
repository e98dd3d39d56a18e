/*
 * Keeps process-wide configuration as a list of Configuration layers plus one merged appSettings
 * collection. Slot 0 is the base layer: LoadConfiguration replaces it and rebuilds the merged
 * settings from it alone. AddConfiguration appends a layer whose appSettings overwrite earlier
 * keys. Every public accessor first loads the executable's own config if nothing is loaded yet.
 * GetSection searches the layers from the newest back to the base.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Reflection;

namespace Ixdalin.Utilities
{
    public static class GartevoConfigurationManager
    {
        /// <summary>
        /// Index 0 holds the base configuration, and added layers follow with the newest last.
        /// </summary>
        private static readonly List<Configuration> configurations = new List<Configuration>();
        /// <summary>
        /// Merged key/value view: it is rebuilt from the base on load and updated in place by each
        /// add.
        /// </summary>
        private static readonly NameValueCollection appSettings = new NameValueCollection();

        public static Configuration CurrentConfiguration
        {
            get
            {
                EnsureConfigurationLoaded();
                // EnsureConfigurationLoaded has made the list non-empty, so index 0 exists.
                return configurations[0];
            }
        }

        public static NameValueCollection AppSettings
        {
            get
            {
                EnsureConfigurationLoaded();
                return appSettings;
            }
        }

        public static void LoadConfiguration(string configPath)
        {
            // Resolves a relative path against the executing assembly's folder, or throws
            // ApplicationException if the file is missing.
            VerifyFilePath(ref configPath);
            // Load the configuration from the config file
            var exeConfigFileMap = new ExeConfigurationFileMap {ExeConfigFilename = configPath};
            var newConfiguration = ConfigurationManager.OpenMappedExeConfiguration(exeConfigFileMap, ConfigurationUserLevel.None);
            // Values merged in from earlier added layers are dropped from AppSettings, but those
            // layers stay in the list and GetSection still searches them.
            LoadConfigurationProperties(newConfiguration);
        }

        public static void LoadConfiguration(Assembly assembly)
        {
            // Load the configuration from the config file
            var newConfiguration = ConfigurationManager.OpenExeConfiguration(assembly.Location);
            LoadConfigurationProperties(newConfiguration);
        }

        public static void AddConfiguration(string configPath)
        {
            // The base is loaded first so the added layer cannot end up in slot 0, where a later
            // LoadConfiguration would replace it.
            EnsureConfigurationLoaded();
            VerifyFilePath(ref configPath);
            var exeConfigFileMap = new ExeConfigurationFileMap {ExeConfigFilename = configPath};
            var newConfiguration = ConfigurationManager.OpenMappedExeConfiguration(exeConfigFileMap, ConfigurationUserLevel.None);
            AddConfigurationProperties(newConfiguration);
        }

        public static void AddConfiguration(Assembly assembly)
        {
            EnsureConfigurationLoaded();
            var newConfiguration = ConfigurationManager.OpenExeConfiguration(assembly.Location);
            AddConfigurationProperties(newConfiguration);
        }

        private static void LoadConfigurationProperties(Configuration newConfiguration)
        {
            if (configurations.Count != 0)
            {
                // Only the base is swapped, so layers at index 1 and above are kept.
                configurations[0] = newConfiguration;
            }
            else
            {
                configurations.Add(newConfiguration);
            }

            appSettings.Clear();
            foreach (KeyValueConfigurationElement element in newConfiguration.AppSettings.Settings)
            {
                appSettings.Add(element.Key, element.Value);
            }
        }

        private static void AddConfigurationProperties(Configuration newConfiguration)
        {
            configurations.Add(newConfiguration);
            foreach (KeyValueConfigurationElement element in newConfiguration.AppSettings.Settings)
            {
                // The indexer's setter replaces the value. NameValueCollection.Add would instead
                // append to an existing key, so base "A"="1" plus layer "A"="2" would read "1,2"
                // instead of "2".
                if (appSettings[element.Key] != null)
                {
                    appSettings[element.Key] = element.Value;
                }
                else
                {
                    appSettings.Add(element.Key, element.Value);
                }
            }
        }

        private static void VerifyFilePath(ref string filePath)
        {
            if (!Path.IsPathRooted(filePath))
            {
                filePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), filePath);
            }

            if (!File.Exists(filePath))
            {
                throw new ApplicationException(string.Format("Cannot load configuration! Configuration file ({0}) does not exist.", filePath));
            }
        }

        private static void EnsureConfigurationLoaded()
        {
            if (configurations.Count != 0)
            {
                return;
            }

            // Falls back to the running executable's default configuration file.
            LoadConfigurationProperties(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None));
        }

        /// <summary>
        /// Gets the configuration section.
        /// </summary>
        /// <typeparam name="T"/>
        /// <param name="sectionName">section name.</param>
        /// <returns>section value</returns>
        public static T GetSection<T>(string sectionName)
        {
            if (String.IsNullOrEmpty(sectionName))
            {
                throw new ArgumentException("Empty section name is not supported", nameof(sectionName));
            }

            EnsureConfigurationLoaded();
            int i = configurations.Count;
            object section = null;
            // Walks from the last added layer down to index 0 and stops at the first one that
            // defines the section. With the section in layers 0 and 2, layer 2's copy is used.
            for (i--; i >= 0; i--)
            {
                section = configurations[i].GetSection(sectionName);
                if (section != null)
                {
                    break;
                }
            }

            // When the section found is not a T, or none was found, default(T) is returned without
            // trying older layers.
            if (section is T)
            {
                return (T) section;
            }

            return default(T);
        }
    }
}
