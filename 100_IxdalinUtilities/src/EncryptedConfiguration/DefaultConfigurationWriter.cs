/*
 * Writes a file that holds a default TConfiguration, either as indented UTF-8 XML or encrypted
 * through DataContainerEncryption. Both paths serialize the same object with an empty namespace
 * mapping, which keeps the xsi and xsd namespace declarations off the root element. Subclasses
 * supply other defaults by overriding GetDefaultConfiguration.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Ixdalin.Utilities.EncryptedConfiguration
{
    public class DefaultConfigurationWriter<TConfiguration> : IDefaultConfigurationWriter
    {
        public bool Write(string path)
        {
            var settings = new XmlWriterSettings
            {
                Indent = true,
                OmitXmlDeclaration = false,
                Encoding = Encoding.UTF8
            };
            // XmlWriter.Create opens or overwrites the file at path. Errors here or in
            // serialization propagate, so the method returns true only on success.
            using (var xmlWriter = XmlWriter.Create(path, settings))
            {
                var namespaces = new XmlSerializerNamespaces();
                namespaces.Add(string.Empty, string.Empty);
                var xmlSerializer = new XmlSerializer(typeof(TConfiguration));
                xmlSerializer.Serialize(xmlWriter, GetDefaultConfiguration(), namespaces);
            }

            return true;
        }

        public bool WriteEncrypted(string path)
        {
            // Declared outside the try so that the finally block can dispose it.
            XmlWriter xmlWriter = null;
            try
            {
                var memoryStream = new MemoryStream();
                var settings = new XmlWriterSettings
                {
                    Indent = true,
                    OmitXmlDeclaration = false,
                    Encoding = Encoding.UTF8
                };
                // The XML goes to memory first so that the whole text can be handed to the
                // encryption call, which writes to path. The unencrypted text is never written to
                // disk in this method.
                xmlWriter = XmlWriter.Create(memoryStream, settings);
                var namespaces = new XmlSerializerNamespaces();
                namespaces.Add(string.Empty, string.Empty);
                var xmlSerializer = new XmlSerializer(typeof(TConfiguration));
                xmlSerializer.Serialize(xmlWriter, GetDefaultConfiguration(), namespaces);
                var xmlConfig = Encoding.UTF8.GetString(memoryStream.ToArray());
                DataContainerEncryption.EncryptAndSaveFile(string.Empty, xmlConfig, path);
            }
            finally
            {
                xmlWriter?.Dispose();
            }

            return true;
        }

        protected virtual TConfiguration GetDefaultConfiguration()
        {
            // TConfiguration needs a public parameterless constructor. Without one, Activator
            // throws MissingMethodException when either write starts.
            return Activator.CreateInstance<TConfiguration>();
        }
    }
}
