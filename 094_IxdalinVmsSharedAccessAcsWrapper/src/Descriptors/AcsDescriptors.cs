using log4net;
using Ixdalin.Platform.Access.Client.Models;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.DefaultMapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.Platform.Access.Client;

namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Descriptors
{
    /// <summary>
    ///     Represents a 'ACS' descriptors (see <see cref="IAcsDescriptors"/>
    /// </summary>
    internal class AcsDescriptors : IAcsDescriptors
    {
        /// <summary>
        ///     Ctor
        /// </summary>
        /// <param name="mappingProvider">Specifies the mapping provider.</param>
        public AcsDescriptors(AcsMappingProviderBase mappingProvider)
        {
            // The mapping provider is fixed at construction, so it is available before LoadAsync
            // has run.
            MappingProvider = mappingProvider;
        }

        /// <summary>
        ///     Defines the internal 'ACS' identifier.
        /// </summary>
        public string AcsSystemType => "AccessManagementSystemAccessApi";

        /// <summary>
        ///     Loads the descriptors asynchronously.
        /// </summary>
        /// <param name="accessClient">Specifies the Access Platform Client.</param>
        /// <param name="cancellationToken">Specifies the cancellation token.</param>
        public async Task LoadAsync(IAmsClient accessClient, CancellationToken cancellationToken)
        {
            // system descriptor
            this.SystemDescriptor = await accessClient.Version.GetAsync(cancellationToken: cancellationToken);

            // device types
            DeviceTypes = await accessClient.DeviceTypes.GetAllAsync(cancellationToken: cancellationToken);

            // state types
            StateTypes = await accessClient.StateTypes.GetAllAsync(cancellationToken: cancellationToken);

            // event types
            EventTypes = await accessClient.EventTypes.GetAllAsync(cancellationToken: cancellationToken);

            // command types
            CommandTypes = await accessClient.CommandTypes.GetAllAsync(cancellationToken: cancellationToken);

            // Runs only after all five lists are assigned; VerifyDescriptors reads each of them.
            VerifyDescriptors();

            // The guard skips copying every list with ToList when debug output would be discarded
            // anyway.
            if (Logger.IsDebugEnabled)
            {
                LogAccessSystemTypes();
            }
        }

        /// <summary>
        ///     Gets the system (version) descriptor.
        /// </summary>
        public VersionDocument SystemDescriptor { get; private set; }

        /// <summary>
        ///     Gets the device types.
        /// </summary>
        public IEnumerable<DeviceType> DeviceTypes { get; private set; }

        /// <summary>
        ///     Gets the state types.
        /// </summary>
        public IEnumerable<StateType> StateTypes { get; private set; }

        /// <summary>
        ///     Gets the event types.
        /// </summary>
        public IEnumerable<EventType> EventTypes { get; private set; }

        /// <summary>
        ///     Gets the command types.
        /// </summary>
        public IEnumerable<CommandType> CommandTypes { get; private set; }

        /// <summary>
        ///     Gets the specified device type.
        /// </summary>
        /// <param name="deviceTypeId">Specifies the device type identifier.</param>
        public DeviceType GetDeviceType(string deviceTypeId)
        {
            // Returns null when no type matches the id. Until LoadAsync has assigned DeviceTypes,
            // the property is null and this call throws.
            return DeviceTypes.FirstOrDefault(item => item.Id == deviceTypeId);
        }

        /// <summary>
        ///     Gets the specified event type.
        /// </summary>
        /// <param name="eventTypeId">Specifies the event type identifier.</param>
        public EventType GetEventType(string eventTypeId)
        {
            // Returns null for an unknown id; callers must check for it.
            return EventTypes.FirstOrDefault(item => item.Id == eventTypeId);
        }

        /// <summary>
        ///     Gets the specified state type.
        /// </summary>
        /// <param name="stateTypeId">Specifies the state type identifier.</param>
        public StateType GetStateType(string stateTypeId)
        {
            return StateTypes.FirstOrDefault(item => item.Id == stateTypeId);
        }

        /// <summary>
        ///     Gets the specified command type.
        /// </summary>
        /// <param name="commandId">Specified the command type identifier.</param>
        public CommandType GetCommandType(string commandId)
        {
            // Returns null for an unknown id; AcsCommandService treats that as a failed command.
            return CommandTypes.FirstOrDefault(item => item.Id == commandId);
        }

        /// <summary>
        ///     Gets the mapping provider for mapping ACS objects to VMS objects and vice versa.
        /// </summary>
        public AcsMappingProviderBase MappingProvider { get; private set; }

        /// <summary>
        ///     Verifies that all required types are available.
        /// </summary>
        private void VerifyDescriptors()
        {
            // Only logs problems and never throws, so a missing or empty catalogue still lets the
            // connection continue.
            if (this.SystemDescriptor == null)
            {
                Logger.ErrorFormat("Access system did not provide a system descriptor!");

                // Well, some systems might not provide any device, event or state types,
                // but in principle, CKF supports these types of systems. However,
                // without a system descriptor, we canot really do a lot.
                return;
            }

            // Any() throws if the client returned null instead of an empty list; only emptiness is
            // reported here.
            if (!DeviceTypes.Any())
            {
                Logger.ErrorFormat("\tAccess system '{0}' (version '{1}') did not provide device types!", AcsSystemType, this.SystemDescriptor.Version);
            }

            if (!StateTypes.Any())
            {
                Logger.ErrorFormat("\tAccess system '{0}' (version '{1}') did not provide state types!", AcsSystemType, this.SystemDescriptor.Version);
            }

            if (!EventTypes.Any())
            {
                Logger.ErrorFormat("\tAccess system '{0}' (version '{1}') did not provide event types!", AcsSystemType, this.SystemDescriptor.Version);
            }

            if (!CommandTypes.Any())
            {
                Logger.ErrorFormat("\tAccess system '{0}' (version '{1}') did not provide command types!", AcsSystemType, this.SystemDescriptor.Version);
            }
        }

        /// <summary>
        ///     Logs the specified access system types.
        /// </summary>
        private void LogAccessSystemTypes()
        {
            // Debug output lists devices, then commands, events and states, which is not the order
            // they were loaded in.
            Log(this.SystemDescriptor);
            Log(DeviceTypes.ToList());
            Log(CommandTypes.ToList());
            Log(EventTypes.ToList());
            Log(StateTypes.ToList());
        }

        /// <summary>
        ///     Logs the device types and their sub-elements.
        ///     See also <seealso cref="Log(VersionDocument)"/>.
        /// </summary>
        private static void Log(List<DeviceType> deviceTypes)
        {
            foreach (var deviceType in deviceTypes)
            {
                Logger.DebugFormat("\tDevice type '{0}' | device family '{1}' | description '{2}' | id '{3}'",
                    deviceType.Name, deviceType.DeviceFamily, deviceType.Description ?? "<null>", deviceType.Id);

                // Per-device id lists may be absent, so each one is checked for null before it is
                // listed.
                if (deviceType.EventTypeIds != null)
                {
                    foreach (var eventType in deviceType.EventTypeIds)
                    {
                        Logger.DebugFormat("\t\tevenTypeId '{0}'", eventType);
                    }
                }

                if (deviceType.StateTypeIds != null)
                {
                    foreach (var stateType in deviceType.StateTypeIds)
                    {
                        Logger.DebugFormat("\t\tstateTypeId '{0}'", stateType);
                    }
                }

                if (deviceType.CommandTypeIds != null)
                {
                    foreach (var commandType in deviceType.CommandTypeIds)
                    {
                        Logger.DebugFormat("\t\tcommandTypeId '{0}'", commandType);
                    }
                }
            }
        }

        /// <summary>
        ///     Logs the specified list of command types.
        ///     See also <seealso cref="Log(VersionDocument)"/>.
        /// </summary>
        private static void Log(List<CommandType> commandTypes)
        {
            foreach (var commandType in commandTypes)
            {
                Logger.DebugFormat("\tCommand type '{0}' | description '{1}' | id '{2}'", commandType.Name,
                    commandType.Description ?? "<null>", commandType.Id);

                if (commandType.Categories != null)
                {
                    foreach (var category in commandType.Categories)
                    {
                        Logger.DebugFormat("\t\tcategory '{0}'", category);
                    }
                }
            }
        }

        /// <summary>
        ///     Logs the specified list of event types.
        ///     See also <seealso cref="Log(VersionDocument)"/>.
        /// </summary>
        private static void Log(List<EventType> eventTypes)
        {
            foreach (var eventType in eventTypes)
            {
                Logger.DebugFormat("\tEvent type '{0}' | description '{1}' | id '{2}'", eventType.Name,
                    eventType.Description ?? "<null>", eventType.Id);

                if (eventType.Categories != null)
                {
                    foreach (var category in eventType.Categories)
                    {
                        Logger.DebugFormat("\t\tcategory '{0}'", category);
                    }
                }
            }
        }

        /// <summary>
        ///     Logs the specified list of state types.
        ///     See also <seealso cref="Log(VersionDocument)"/>.
        /// </summary>
        private static void Log(List<StateType> stateTypes)
        {
            foreach (var stateType in stateTypes)
            {
                Logger.DebugFormat("\tState type '{0}' | description '{1}' | id '{2}'", stateType.Name,
                    stateType.Description ?? "<null>", stateType.Id);

                if (stateType.Categories != null)
                {
                    foreach (var category in stateType.Categories)
                    {
                        Logger.DebugFormat("\t\tcategory '{0}'", category);
                    }
                }

                // State value types are nested one level deeper and have categories of their own,
                // hence the third indent level.
                if (stateType.StateValueTypes != null)
                {
                    foreach (var stateValueType in stateType.StateValueTypes)
                    {
                        Logger.DebugFormat("\t\tState value type '{0}' | description '{1}' | id '{2}'",
                            stateValueType.Name, stateValueType.Description, stateValueType.Id);

                        if (stateValueType.Categories != null)
                        {
                            foreach (var category in stateValueType.Categories)
                            {
                                Logger.DebugFormat("\t\t\tcategory '{0}'", category);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     Logs the system descriptor.
        ///     See also <seealso cref="Log(System.Collections.Generic.List{Platform.Access.Client.Models.CommandType})"/>.
        /// </summary>
        private static void Log(VersionDocument versionDescriptor)
        {
            // The interpolated string already fills in the version; the '{0}' inside it is never
            // replaced by a value.
            Logger.DebugFormat($"\tAccess system '{0}' | version '{versionDescriptor.Version}'");
        }

        private static readonly ILog Logger = LogManager.GetLogger(typeof(AcsDescriptors));
    }

}
