/*
 * Loads a TConfiguration object from an encrypted file. DataContainerEncryption.GetXmlDataFromFile
 * yields the XML text, which is encoded as UTF-8 into a memory stream and read back by
 * XmlSerializer. The outcome comes back in a ReadResult instead of an exception. The configuration
 * out parameter stays default unless deserialization succeeds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Ixdalin.Utilities.EncryptedConfiguration
{
    public class ConfigurationReader<TConfiguration> : IConfigurationReader<TConfiguration>
    {
        public ReadResult Read(string path, out TConfiguration configuration)
        {
            var configurationState = ConfigurationState.Ok;
            var errors = new List<string>();
            var warnings = new List<string>();
            configuration = default(TConfiguration);
            // A missing file adds no error entry. The state becomes Missing and Errors stays
            // empty.
            if (!File.Exists(path))
            {
                configurationState = ConfigurationState.Missing;
            }
            else
            {
                try
                {
                    DataContainerEncryption.GetXmlDataFromFile(path, out var xmlData);
                    using (var memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(xmlData)))
                    {
                        var xmlSerializer = new XmlSerializer(typeof(TConfiguration));
                        configuration = (TConfiguration)xmlSerializer.Deserialize(memoryStream);
                    }
                }
                catch (Exception ex)
                {
                    // An exception of any type from decryption or deserialization becomes
                    // Corrupted, with its message as the single error. Warnings is returned empty
                    // on every path.
                    configurationState = ConfigurationState.Corrupted;
                    errors.Add(ex.Message);
                }
            }

            return new ReadResult
            {
                ConfigurationState = configurationState,
                Errors = errors,
                Warnings = warnings
            };
        }
    }
}
