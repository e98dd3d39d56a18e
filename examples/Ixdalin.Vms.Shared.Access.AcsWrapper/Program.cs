using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Ixdalin.Platform.Access.Client;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Commands;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Entities;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Events;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Services;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.States;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Imp;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Services;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.SpecificMapper;
using Ixdalin.Vms.Shared.Subsystem.Contracts;

namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Example
{
    /// <summary>
    /// Does the video system's part for the access-control wrapper: connects to an AMS
    /// (URL USER PASSWORD), prints the entity tree, subscribes to the events and states of all its
    /// devices and prints them, then sends the commands typed on the console:
    ///   lock|unlock|secure DOOR   relay-open|relay-close RELAY   grant READER
    ///   accept|deny READER CREDENTIAL   holder CREDENTIAL   quit
    /// </summary>
    public static class Program
    {
        private class Printer : IAcsEventReceiver, IAcsStateReceiver
        {
            public void OnEvent(List<IAcsEvent> events) => events.ForEach(Print);

            public void OnStateChangedEvent(List<IAcsEvent> events) => events.ForEach(Print);

            private static void Print(IAcsEvent e)
            {
                var details = e is AcsCredentialEvent c ? $" credential {c.CredentialId} {c.FirstName} {c.LastName} {c.Reason}"
                    : e is AcsDoorStateChangedEvent d ? " " + d.State
                    : e is AcsDoorContactStateChangedEvent contact ? " " + contact.State : string.Empty;
                Console.WriteLine($"{e.TimeUtc:HH:mm:ss} {e.DeviceId}: {e.GetType().Name}{details}");
            }
        }

        public static int Main(string[] args)
        {
            var connector = new AcsConnector(new AceMappingProvider(), new AcsServiceFactory(), new ClientFactory());
            var none = CancellationToken.None;
            ISubsystemProxy connected;
            try
            {
                connected = connector.ConnectAsync(args.ElementAtOrDefault(0) ?? "http://127.0.0.1:5080/", args.ElementAtOrDefault(1) ?? "admin",
                    args.ElementAtOrDefault(2) ?? "admin", null, (s, e) => Console.WriteLine("Connection: " + e.NewState), null, none).Result;
            }
            catch (AggregateException ex)
            {
                var cause = ex.InnerException;
                while (cause?.InnerException != null)
                {
                    cause = cause.InnerException;
                }

                Console.WriteLine(ex.InnerException?.Message + " " + cause?.Message);
                return 1;
            }

            using (var proxy = connected)
            {
                proxy.ServiceProvider.TryGetService(out IAcsEntityService entities);
                proxy.ServiceProvider.TryGetService(out IAcsEventAndStatesService subscriptions);
                proxy.ServiceProvider.TryGetService(out IAcsCommandService commands);
                proxy.ServiceProvider.TryGetService(out IAcsCredentialHolderService holders);

                var system = entities.GetEntityTreeAsync(none).Result;
                var ids = new List<string>();
                void PrintTree(AcsEntityNode node, string indent)
                {
                    Console.WriteLine($"{indent}{node.GetType().Name} {node.Id} \"{node.Name}\"{(node is AcsReader r && r.HasCameraLink ? " (video verification)" : "")}");
                    if (node is AcsDevice)
                    {
                        ids.Add(node.Id);
                    }
                    foreach (var child in node.Children)
                    {
                        PrintTree(child, indent + "  ");
                    }
                }
                PrintTree(system, string.Empty);

                var printer = new Printer();
                subscriptions.SubscribeEventsAsync(ids, printer, none).Wait();
                subscriptions.SubscribeStatesAsync(ids, printer, none).Wait();

                string line;
                while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                {
                    var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Concat(new string[3]).ToArray();
                    IAcsCommand command = words[0] == "lock" ? new AcsLockDoorCommand(words[1])
                        : words[0] == "unlock" ? new AcsUnlockDoorCommand(words[1])
                        : words[0] == "secure" ? new AcsSecureDoorCommand(words[1])
                        : words[0] == "relay-open" ? new AcsOpenRelayCommand(words[1])
                        : words[0] == "relay-close" ? new AcsCloseRelayCommand(words[1])
                        : words[0] == "grant" ? new AcsReaderGrantAccess(words[1])
                        : words[0] == "accept" ? new AcsReaderResponseGrantAccess(words[1], words[2])
                        : words[0] == "deny" ? (IAcsCommand)new AcsReaderResponseDenyAccess(words[1], words[2]) : null;
                    try
                    {
                        if (command != null)
                        {
                            Console.WriteLine(command.InternalName + ": " + (commands.ExecuteAsync(command, none).Result ? "done" : "failed"));
                        }
                        else if (words[0] == "holder")
                        {
                            var holder = holders.GetCredentialHolderAsync(words[1], none).Result;
                            Console.WriteLine(holder == null ? "no holder" : $"{holder.FirstName} {holder.LastName}, photo {holders.GetPhotoAsync(words[1], none).Result.Length} bytes");
                        }
                    }
                    catch (AggregateException ex)
                    {
                        Console.WriteLine(ex.InnerException?.Message);
                    }
                }
                if (proxy.ConnectionState == ProxyConnectionState.Connected)
                {
                    proxy.CloseConnection();
                }
            }
            return 0;
        }
    }
}
