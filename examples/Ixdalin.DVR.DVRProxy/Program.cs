// The COM host's part for the DVR proxy (069), on its built assembly used late-bound: create DVRProxyFactory, hand it
// the user's credentials as an IUserCredentials of the assembly's own interface, connect to the recorder, list its
// sub-devices, switch the relay on and off and print the alarm input's events.
// Start the stand-in first: mono stubs/DvrServer/bin/Debug/net48/DvrServer.exe --port 8760 --user operator --password secret
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;

namespace Ixdalin.DVR.DVRProxy.Example
{
    /// <summary>An object of one of the proxy's interfaces whose calls go to a handler, as a COM host's object would.</summary>
    public class HostObject : RealProxy
    {
        private readonly Func<IMethodCallMessage, object> handler;

        public HostObject(Type interfaceType, Func<IMethodCallMessage, object> handler)
            : base(interfaceType)
        {
            this.handler = handler;
        }

        public override IMessage Invoke(IMessage message)
        {
            var call = (IMethodCallMessage)message;
            // Object's own members (the proxy's sink lists compare sinks with Equals) keep their usual meaning.
            var result = call.MethodBase.DeclaringType != typeof(object) ? handler(call)
                : call.MethodName == "Equals" ? ReferenceEquals(GetTransparentProxy(), call.Args[0])
                : call.MethodName == "GetHashCode" ? RuntimeHelpers.GetHashCode(this)
                : (object)GetProxiedType().Name;
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }

    public static class Program
    {
        /// <summary>Calls a member of one of the interfaces that the object implements.</summary>
        private static object Call(object target, string member, params object[] arguments)
        {
            foreach (var type in target.GetType().GetInterfaces())
            {
                var method = type.GetMethod(member) ?? type.GetProperty(member)?.GetGetMethod();
                if (method != null)
                {
                    return method.Invoke(target, arguments);
                }
            }

            throw new MissingMemberException(target.GetType().Name, member);
        }

        private static bool WaitFor(Func<bool> condition, int seconds)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.UtcNow > end)
                {
                    return false;
                }

                Thread.Sleep(50);
            }

            return true;
        }

        /// <summary>Example.exe URI USER PASSWORD, e.g. net.tcp://127.0.0.1:8760/DVRService operator secret</summary>
        public static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("Usage: Ixdalin.DVR.DVRProxy.Example.exe URI USER PASSWORD");
                return 2;
            }

            var assembly = Assembly.Load("Ixdalin.DVR.DVRProxy");
            var factory = Activator.CreateInstance(assembly.GetType("Ixdalin.DVR.DVRProxy.DVRProxyFactory"));
            var credentialsType = assembly.GetType("Ixdalin.VideoSDKs.DVR.DVRProxy.Core.IUserCredentials");
            var credentials = new HostObject(credentialsType, call => call.MethodName == "get_UserName" ? args[1] : call.MethodName == "get_Password" ? args[2] : null).GetTransparentProxy();

            Call(factory, "Startup");
            var proxy = Call(factory, "CreateDVRProxy", args[0], credentials, null);
            var connection = Call(proxy, "Connection");
            int End(int exitCode)
            {
                Call(connection, "Disconnect");
                Call(factory, "Shutdown");
                // The proxy closes its channels on a worker thread; ended at once, the process cuts them off, which
                // stalls the recorder stand-in's (Mono's) net.tcp listener for some seconds.
                Thread.Sleep(1000);
                return exitCode;
            }

            Call(connection, "Connect");
            if (!WaitFor(() => (bool)Call(connection, "IsConnected"), 10))
            {
                Console.WriteLine("Not connected to {0}: {1}", args[0], Call(connection, "ConnectionState"));
                return End(1);
            }

            Console.WriteLine("Connected to {0}", Call(connection, "Uri"));
            var subDevices = ((Array)Call(proxy, "SubDevices")).Cast<object>().ToArray();
            foreach (var device in subDevices)
            {
                Console.WriteLine("{0} \"{1}\" {2}", Call(device, "DeviceType"), Call(device, "Name"), Call(device, "Id"));
            }

            var relay = subDevices.FirstOrDefault(d => d.GetType().GetInterface("IRelay") != null);
            var alarmInput = subDevices.FirstOrDefault(d => d.GetType().GetInterface("IAlarmInput") != null);
            if (relay != null && alarmInput != null)
            {
                var events = 0;
                var sinkType = alarmInput.GetType().GetInterface("IAlarmInput").GetMethod("AddEventSink").GetParameters()[0].ParameterType;
                var sink = new HostObject(sinkType, call =>
                {
                    Console.WriteLine("Alarm input \"{0}\": {1}", Call(call.Args[0], "Name"), call.Args[1]);
                    Interlocked.Increment(ref events);
                    return null;
                }).GetTransparentProxy();
                Call(alarmInput, "AddEventSink", sink);
                foreach (var command in new[] { "SwitchOn", "SwitchOff" })
                {
                    var before = events;
                    Call(relay, command);
                    var changed = WaitFor(() => events > before, 10);
                    Console.WriteLine("Relay \"{0}\" {1}: {2}", Call(relay, "Name"), command, changed ? Call(relay, "status") : "no alarm input event");
                }

                Call(alarmInput, "RemoveEventSink", sink);
            }

            return End(0);
        }
    }
}
