// Stand-in for the CAD host's plug-in loader and command line (the CAD program cannot run here):
// loads a plug-in assembly, creates and initializes its IExtensionApplication classes, makes its
// [CommandMethod] methods runnable by name, and runs commands in the active drawing.
//   mono AutoCAD.exe <plugin.dll> <drawing> <command> [<command> ...]   (prompt answers on stdin)
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Core = Autodesk.AutoCAD.ApplicationServices.Core;

namespace Autodesk.AutoCAD
{
    public static class PluginHost
    {
        public static IExtensionApplication[] Load(Assembly plugin)
        {
            Type[] types;
            try
            {
                types = plugin.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // Types built on libraries this machine lacks (WPF under Mono) are left out.
                types = e.Types.Where(t => t != null).ToArray();
            }
            foreach (var method in types.SelectMany(Methods))
            {
                foreach (var attribute in method.GetCustomAttributes<CommandMethodAttribute>())
                {
                    var owner = method.DeclaringType;
                    Core.Application.Commands[attribute.GlobalName] =
                        () => method.Invoke(method.IsStatic ? null : Activator.CreateInstance(owner), null);
                }
            }
            var applications = types
                .Where(t => typeof(IExtensionApplication).IsAssignableFrom(t) && !t.IsAbstract)
                .Select(t => (IExtensionApplication)Activator.CreateInstance(t)).ToArray();
            foreach (var application in applications)
            {
                application.Initialize();
            }
            return applications;
        }

        static MethodInfo[] Methods(Type type)
        {
            try
            {
                return type.GetMethods();
            }
            catch (TypeLoadException)
            {
                return new MethodInfo[0];
            }
        }

        public static void Run(string command)
            => Core.Application.DocumentManager.MdiActiveDocument.SendStringToExecute(command + "\n", true, false, true);

        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: AutoCAD.exe <plugin.dll> <drawing> [<command> ...]");
                return 2;
            }
            var document = Core.Application.DocumentManager.Add(Path.GetFullPath(args[1]));
            string line;
            while (Console.IsInputRedirected && (line = Console.In.ReadLine()) != null)
            {
                document.Editor.Input.Enqueue(line);
            }
            var applications = Load(Assembly.LoadFrom(args[0]));
            foreach (var command in args.Skip(2))
            {
                Run(command);
            }
            foreach (var application in applications)
            {
                application.Terminate();
            }
            return 0;
        }
    }
}
