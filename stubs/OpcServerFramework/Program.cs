// Stand-in for the OPC server framework's host program: loads a plug-in assembly, builds its item tree, starts it and
// passes commands typed on the input to it. What a real server publishes to OPC DA/AE clients is written to the output:
//   ITEM <qualified name> [<detector type>]        the item tree, after the plug-in created it
//   DA <qualified name> = <value>                  a DA value written
//   AE <qualified name> = <state> (<category>)     an AE event fired
// Input lines: "command <qualified name> <command> [parameter=value ...]" (an underscore in a value stands for a space),
// "items" (the tree with values), "quit".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace OpcServerFramework
{
    public static class Program
    {
        private static readonly object OutputLock = new object();

        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: OpcServerFramework <plug-in assembly>");
                return 2;
            }

            var plugInType = Assembly.LoadFrom(Path.GetFullPath(args[0])).GetTypes()
                .FirstOrDefault(type => typeof(OpcServerFrameworkBase).IsAssignableFrom(type) && !type.IsAbstract);
            if (plugInType == null)
            {
                Console.Error.WriteLine("No OPC server plug-in in {0}", args[0]);
                return 2;
            }

            var server = (OpcServerFrameworkBase)Activator.CreateInstance(plugInType);
            server.Published += Write;
            var definitions = server.GetDefinitions();
            Write(string.Format("SERVER {0} ProgId {1} DA {2} AE {3}", definitions.Description, definitions.ProgId, definitions.DaGuid, definitions.AeGuid));
            Write(string.Format("TEST {0}", server.Test()));

            server.CreateDetectorTypes();
            server.CreateItems();
            server.CreateEventSpace();
            PrintItems(server.Space, false);

            server.OnStart();
            Write("STARTED");

            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                try
                {
                    Execute(server, line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                }
                catch (Exception e)
                {
                    Write("ERROR " + e.Message);
                }
            }

            server.OnStop();
            Write("STOPPED");
            return 0;
        }

        private static void Execute(OpcServerFrameworkBase server, string[] words)
        {
            if (words.Length == 1 && words[0] == "items")
            {
                PrintItems(server.Space, true);
                return;
            }
            if (words.Length < 3 || words[0] != "command")
            {
                throw new ArgumentException("unknown input; use: command <item> <command> [parameter=value ...] | items | quit");
            }

            var item = server.Space.Find(words[1]);
            if (item == null)
            {
                throw new ArgumentException(string.Format("no item {0}", words[1]));
            }
            var leaf = item as CombiLeaf;
            var detectorType = leaf == null ? null : leaf.DetectorType as DetectorType;
            var command = detectorType == null ? null : detectorType.Commands.FirstOrDefault(c => c.Name == words[2]);
            if (command == null)
            {
                throw new ArgumentException(string.Format("item {0} has no command {1}", words[1], words[2]));
            }

            var values = words.Skip(3).Select(word => word.Split(new[] { '=' }, 2))
                .ToDictionary(pair => pair[0], pair => pair.Length > 1 ? pair[1].Replace('_', ' ') : string.Empty);
            server.OnCommandReceived(item, command.WithValues(values));
            Write(string.Format("COMMAND {0} {1} passed", words[1], words[2]));
        }

        private static void PrintItems(Space space, bool withValues)
        {
            foreach (var item in Space.All(space.Root))
            {
                var leaf = item as CombiLeaf;
                var text = "ITEM " + item.QualifiedName;
                if (leaf != null)
                {
                    text += " [" + leaf.DetectorType.Name + "]";
                    if (withValues)
                    {
                        text += " = " + leaf.Value;
                    }
                }
                Write(text);
            }
        }

        private static void Write(string text)
        {
            lock (OutputLock)
            {
                Console.WriteLine(text);
                Console.Out.Flush();
            }
        }
    }
}
