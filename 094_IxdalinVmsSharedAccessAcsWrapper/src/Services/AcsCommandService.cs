/*
 * Sends a VMS access command to the access system through the proxy's low-level client. The proxy
 * calls Init once its descriptors are loaded, and ExecuteAsync then uses those descriptors to turn
 * the command into one or more access system command types. Each command type is executed in turn
 * against the target device, and execution stops at the first failed result. Reader grant and deny
 * responses go through the access-response call with a credential id, while all other commands use
 * the plain execute call. Failures other than caller cancellation are wrapped in
 * ProxyCommunicationException.
 */
using log4net;
using Ixdalin.Platform.Access.Client.Models;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Commands;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Services;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Proxy;
using Ixdalin.Vms.Shared.Subsystem.Contracts;
using System;
using System.Threading;
using System.Threading.Tasks;
// ReSharper disable ArrangeAccessorOwnerBody

namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Services
{
    /// <summary>
    ///     Implements a Acs 'command' service.
    /// </summary>
    internal sealed class AcsCommandService : IAcsCommandService, IAcsService
    {
        /// <summary>
        ///     The Acs proxy.
        /// </summary>
        private IAcsProxyInternal acsProxy;

        /// <summary>
        ///     Initialize the service with a (ACS) proxy.
        /// </summary>
        public void Init(IAcsProxyInternal proxy)
        {
            // The proxy calls this from its connect path after the descriptors have loaded, so
            // GetCommandType lookups are populated from then on; until it is called, ExecuteAsync
            // throws.
            this.acsProxy = proxy;
        }

        /// <summary>
        ///     Executes a command asynchronously.
        /// </summary>
        /// <param name="command">Specifies the command.</param>
        /// <param name="cancellationToken">A cancellation object to stop the execution (implementors must respect it!).</param>
        /// <remarks>On failure, VMS generic command manager keeps a command connected with targets/entities for further processing.</remarks>
        /// <exception cref="ArgumentNullException">command is null</exception>
        /// <exception cref="ProxyCommunicationException">The specified command can't be send.</exception>
        /// <returns>Task ended with True if command successfully executed, otherwise false.</returns>
        public async Task<bool> ExecuteAsync(IAcsCommand command, CancellationToken cancellationToken)
        {

            if (command == null)
            {
                throw new ArgumentNullException(nameof(command));
            }
            // A null proxy means Init has not run yet, so there is no client to send through.
            if ( this.acsProxy  == null )
            {
                throw new ProxyCommunicationException("Acs proxy is not connected");
            }

            // Reading the client once keeps the same instance for the connection check and for
            // every call below.
            var client = this.acsProxy.AccessClient;
            if (!this.acsProxy.IsConnected || client == null)
            {
                throw new ProxyCommunicationException("Acs proxy is not connected");
            }
            try
            {
                // Ends up holding the result of the last command executed, which is the one the
                // final check and the return value are based on.
                var result = default(CommandResult);
                // The mapping provider can return several ids for one VMS command, and they are
                // executed in the order returned.
                var commandIds = this.acsProxy.AcsDescriptors.MappingProvider.GetCommandIds(command);

                foreach (var commandId in commandIds)
                {
                    var commandType = this.acsProxy.AcsDescriptors.GetCommandType(commandId);
                    // An id the descriptors do not know aborts the whole command with false,
                    // before this id or any later id is sent.
                    if (commandType == null)
                    {
                        Logger.ErrorFormat("Acs system '{0}' | No command type for command '{1}' has been found (id '{2}')",
                            Utility.GetHost(this.acsProxy.NetworkAddress), command.InternalName, commandId ?? "<null>");
                        return false;
                    }

                    // Grant and deny responses must carry the credential id taken from the reader
                    // command, which the plain command context has no field for.
                    if (command is AcsReaderResponseDenyAccess || command is AcsReaderResponseGrantAccess)
                    {
                        var context = new AccessResponseCommandContext
                        {
                            CommandTypeId = commandType.Id,
                            DeviceId = command.TargetEntityId,
                            CredentialId = GetCredentialId(command)
                        };
                        result = await client.Devices.ExecuteAccessResponseAsync(context,
                                 cancellationToken: cancellationToken);
                    }
                    else
                    {
                        var commandContext = new CommandContext
                        {
                            DeviceId = command.TargetEntityId,
                            CommandTypeId = commandType.Id
                        };
                        result = await client.Devices.ExecuteAsync(commandContext, cancellationToken: cancellationToken);
                    }

                    // With ids [a, b, c], if b fails then c is never sent, and result holds b's
                    // failure for the log and the return value.
                    if (!result.Success)
                    {
                        break;
                    }
                }

                if (!result.Success)
                {
                    // A failed result without error details is logged as "<unknown>".
                    var error = result.Error == null
                        ? "<unknown>"
                        : $"{result.Error.Message} ({result.Error.Code})";

                    Logger.WarnFormat("Acs system '{0}' | Command '{1}' has failed with error '{2}' | target device id {3}",
                        Utility.GetHost(this.acsProxy.NetworkAddress), command.InternalName, error, command.TargetEntityId);
                }
                else
                {
                    Logger.DebugFormat("Acs system '{0}' | Command '{1}' has been sent successfully | target device id {2}",
                        Utility.GetHost(this.acsProxy.NetworkAddress), command.InternalName, command.TargetEntityId);
                }

                return result.Success;
            }
            catch (OperationCanceledException canceledException)
            {
                // Cancellation requested by the caller is rethrown unchanged, while a cancellation
                // raised inside the client without the caller's token being signalled is wrapped
                // like any other communication failure.
                if (cancellationToken.IsCancellationRequested)
                {
                    Logger.WarnFormat("Acs system '{0}' | Sending a command has been canceled.",
                        Utility.GetHost(this.acsProxy.NetworkAddress));

                    throw;
                }

                throw new ProxyCommunicationException("Error sending a command. See inner exception.",
                    canceledException);
            }
            catch (Exception ex)
            {
                // Any other exception is logged and rethrown wrapped, with the original kept as
                // the inner exception.
                Logger.ErrorFormat("Acs system '{0}' | Sending a command has failed with an exception: {1}",
                    Utility.GetHost(this.acsProxy.NetworkAddress), ex);

                throw new ProxyCommunicationException("Error sending a command. See inner exception.", ex);
            }
        }

        /// <summary>
        /// Returns null for commands that are not AcsReaderCommand.
        /// </summary>
        private static string GetCredentialId(IAcsCommand command)
        {
            return (command as AcsReaderCommand)?.CredentialId;
        }

        /// <summary>
        /// Nothing to release, because the proxy and client are owned by the proxy, not by this
        /// service.
        /// </summary>
        public void Dispose()
        {
        }

        private static readonly ILog Logger = LogManager.GetLogger(typeof(AcsCommandService));
    }
}
