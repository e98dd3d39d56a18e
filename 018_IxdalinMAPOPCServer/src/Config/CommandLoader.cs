using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Configuration;
using log4net;
using OpcServerFramework;
using Ixdalin.MAP.Interface.Config;
using Ixdalin.MAP.OPC.Interface;

namespace Ixdalin.MAP.OPC.Server.Config
{
    /// <summary>
    /// The logger and document are static, so every instance shares them. Disposing one instance
    /// nulls them for any other instance still in use.
    /// </summary>
    public class CommandLoader : IDisposable
    {
        /// <summary>
        /// logger to log info
        /// </summary>
        private static ILog logger;

        /// <summary>
        /// XmlDocument to read data
        /// </summary>
        private static XmlDocument doc;

        /// <summary>
        /// Constructor for CommandLoader. Needed to load the commans from MAPOpcServerConfig file
        /// </summary>
        public CommandLoader()
        {
            logger = log4net.LogManager.GetLogger(typeof(CommandLoader));
            doc = new XmlDocument();
        }

        /// <summary>
        /// default disponse method
        /// </summary>
        public void Dispose()
        {
            logger = null;
            doc = null;
        }

        /// <summary>
        /// method to load the commands from xml file
        /// </summary>
        /// <param name="detectorTypes">dictionary with all detector types to attach commands to</param>
        public void LoadCommands(Dictionary<string, IDetectorType> detectorTypes)
        {
            logger.Debug("Loading all commands for OPC Server");
            var opcconfig = Assembly.GetExecutingAssembly().Location;
            var configpath = Path.GetDirectoryName(opcconfig);
            var startParams = ConfigurationManager.AppSettings["startParameters"];
            // Resolves the config path the same way as CheckLicenseKey. Both places must stay the
            // same so that commands and the licence come from one file.
            var configfile = string.IsNullOrEmpty(Path.GetDirectoryName(startParams)) ? Path.Combine(configpath, startParams) : startParams;
            doc.Load(configfile);

            //// iterate all detector types
            var commandList = doc.SelectSingleNode("mapopc/commands");
            // A missing mapopc/commands node makes commandList null, and this loop then throws.
            foreach (XmlNode detectorType in commandList.ChildNodes)
            {
                // XML element names that do not match a detector type key, including names in a
                // different case, are silently ignored.
                if (detectorTypes.ContainsKey(detectorType.Name))
                {
                    var baseType = detectorTypes[detectorType.Name];
                    foreach (XmlNode command in detectorType.ChildNodes)
                    {
                        // Create a new command
                        var newCommand = baseType.CreateNewCommand(
                            command.Attributes["name"].Value,
                            command.Attributes["displayname"].Value,
                            command.Attributes["description"].Value);

                        // check if it has parameters
                        if (command.HasChildNodes)
                        {
                            // Only the first child element is read as the parameter container. Any
                            // further children of the command are ignored.
                            foreach (XmlNode commandParameter in command.FirstChild.ChildNodes)
                            {
                                newCommand.CreateNewParameter(
                                    commandParameter.Attributes["name"].Value,
                                    commandParameter.Attributes["displayname"].Value,
                                    commandParameter.Attributes["description"].Value,
                                    GetCommandParameterType(commandParameter.Attributes["valuetype"].Value)
                                );
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// method to get the right type for the string from xml file
        /// </summary>
        /// <param name="valueType">type as string</param>
        /// <returns>type as CommandParameterType</returns>
        private static CommandParameterType GetCommandParameterType(string valueType)
        {
            // Any value type that is not recognised, including a different case of a known one,
            // becomes _DynamicParameter.
            switch (valueType)
            {
                case "boolean":
                    return CommandParameterType._Boolean;
                case "datetime":
                    return CommandParameterType._DateTime;
                default:
                    return CommandParameterType._DynamicParameter;
            }
        }
    }
}
