// Client-side file format of the user preferences: entries encoded as XML (DataContractSerializer), the types
// a reader accepts limited to the ones the caller allows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Ixdalin.HostApplication.Api;

namespace Ixdalin.Vms.Shared.Communication.UserPreferencesClient
{
    [Serializable]
    public class NotAllowedTypeSerializationException : SerializationException
    {
        public NotAllowedTypeSerializationException(Type type)
            : base("The type " + type + " is not allowed in user preferences.")
        {
        }
    }

    public static class UserPreferencesHelper
    {
        private static readonly Type[] AlwaysAllowed = { typeof(string), typeof(Guid), typeof(int), typeof(long), typeof(bool), typeof(double), typeof(DateTime), typeof(TimeSpan) };

        public static byte[] EncodeUserPreferences(UserPreferences preferences, IEnumerable<Type> allowedTypesForXmlDeserialization)
        {
            if (preferences == null)
            {
                throw new ArgumentNullException(nameof(preferences));
            }

            var allowed = AllowedTypes(allowedTypesForXmlDeserialization);
            var root = new XElement("UserPreferences");
            foreach (var entry in preferences.GetEntries().Where(e => e.Value != null))
            {
                var type = entry.Value.GetType();
                if (!allowed.Contains(type))
                {
                    throw new NotAllowedTypeSerializationException(type);
                }

                var serializer = new DataContractSerializer(type);
                var valueDocument = new XDocument();
                using (var writer = valueDocument.CreateWriter())
                {
                    serializer.WriteObject(writer, entry.Value);
                }

                root.Add(new XElement("Entry", new XAttribute("Key", entry.Key), new XAttribute("Type", type.FullName), valueDocument.Root));
            }

            return Encoding.UTF8.GetBytes(root.ToString(SaveOptions.DisableFormatting));
        }

        public static UserPreferences DecodeUserPreferences(byte[] data, IEnumerable<Type> allowedTypesForXmlDeserialization)
        {
            var allowed = AllowedTypes(allowedTypesForXmlDeserialization);
            var preferences = new UserPreferences();
            var root = XElement.Parse(Encoding.UTF8.GetString(data));
            foreach (var entry in root.Elements("Entry"))
            {
                var typeName = (string)entry.Attribute("Type");
                var type = allowed.FirstOrDefault(t => t.FullName == typeName);
                if (type == null)
                {
                    throw new NotAllowedTypeSerializationException(Type.GetType(typeName, false) ?? typeof(object));
                }

                using (var reader = entry.Elements().First().CreateReader())
                {
                    preferences[(string)entry.Attribute("Key")] = new DataContractSerializer(type).ReadObject(reader);
                }
            }

            return preferences;
        }

        public static void SavePreferencesToClientSideFile(string fileName, byte[] data)
        {
            var directory = Path.GetDirectoryName(Path.GetFullPath(fileName));
            Directory.CreateDirectory(directory);
            File.WriteAllBytes(fileName, data ?? new byte[0]);
        }

        public static byte[] ReadEncodedPreferencesFromClientSideFile(string fileName)
        {
            return File.ReadAllBytes(fileName);
        }

        /// <summary>False when the file is missing, empty or unreadable; types not allowed still throw.</summary>
        public static bool ReadPreferencesFromClientSideFile(string fileName, out UserPreferences userPreferences, IEnumerable<Type> allowedTypesForXmlDeserialization)
        {
            userPreferences = null;
            if (!File.Exists(fileName))
            {
                return false;
            }

            var data = File.ReadAllBytes(fileName);
            if (data.Length == 0)
            {
                return false;
            }

            try
            {
                userPreferences = DecodeUserPreferences(data, allowedTypesForXmlDeserialization);
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }

        private static HashSet<Type> AllowedTypes(IEnumerable<Type> allowedTypes)
        {
            return new HashSet<Type>(AlwaysAllowed.Concat(allowedTypes ?? Enumerable.Empty<Type>()));
        }
    }
}
