/*
 * Reads and updates single top-level settings in a JSON configuration file by reflection over the
 * Settings class. Each get or set deserializes the whole file into Settings, and a set then
 * serializes the whole object back with indentation. Every call is therefore a full read or a full
 * read-modify-write, with nothing cached between calls. Read and write failures are wrapped in
 * AppConfigException.
 */
using System;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;

namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI
{
    [Serializable]
    public class AppConfigException : Exception
    {
        public AppConfigException(Exception e) : base(TextResources.Resources.ConfigExceptionMessageDetailed, e)
        {
        }

        /// <summary>
        /// The resource text is used as a format string, with the inner exception filling its first
        /// placeholder.
        /// </summary>
        public override string Message => string.Format(base.Message, InnerException);
    }

    public class AppConfigHelper
    {
        public static object GetPropertyValue(string configPath, string propertyName)
        {
            var settings = ReadJsonFile<Settings>(configPath);
            // Only public properties declared on Settings are found; an unknown name gives null
            // rather than an error.
            return settings.GetType().GetProperty(propertyName)?.GetValue(settings);
        }

        public static void SetPropertyValue(string configPath, string propertyName, object newValue)
        {
            var settings = ReadJsonFile<Settings>(configPath);
            var property = settings.GetType().GetProperty(propertyName);
            if (property != null && property.CanWrite)
            {
                // Converts the incoming value to the property's type, e.g. the int 2 becomes "2"
                // for a string property such as ScaleFactor.
                var propertyValue = Convert.ChangeType(newValue, property.PropertyType);
                property.SetValue(settings, propertyValue);
            }
            // The file is rewritten even when the property is missing or read-only, and keys in
            // the file that Settings does not declare are not carried into the output.
            WriteJsonFile(configPath, settings);
        }
        
        private static T ReadJsonFile<T>(string filePath)
        {
            try
            {
                var json = File.ReadAllText(filePath);
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception e)
            {
                throw new AppConfigException(e);
            }
        }

        private static void WriteJsonFile<T>(string filePath, T data)
        {
            try
            {
                var jsonOut = JsonConvert.SerializeObject(data, Formatting.Indented);
                File.WriteAllText(filePath, jsonOut);
            }
            catch (Exception e)
            {
                throw new AppConfigException(e);
            }
        }
    }
    internal class Settings
    {
        public LogConfig LogConfiguration { get; set; }
        public Email ErrorsConfiguration { get; set; }
        public string Language { get; set; }
        public string InstallationDate { get; set; }
        public string InstallationMarker { get; set; }
        public string RegistrationCountry { get; set; }
        public string SaveChangesEnabled { get; set; }
        public string ScaleFactor { get; set; }
        public string ServerURL { get; set; }
    }

    internal class Email
    {
        public string Mailto { get; set; }
    }

    internal class LogConfig
    {
        public string Level { get; set; }
        public long MaxFileSize { get; set; }
    }
}
