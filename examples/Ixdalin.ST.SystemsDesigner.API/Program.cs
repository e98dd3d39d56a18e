// Example host of the Systems Designer API (085), which no program of this repository starts (the AutoCAD
// plug-in loads it from an installed Systems Designer): the three headless jobs from a console.
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model;

namespace Ixdalin.ST.SystemsDesigner.API.Example
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            switch (args.FirstOrDefault())
            {
                case "language":
                    Console.WriteLine(new SettingsService().GetLanguage());
                    return 0;
                case "products" when args.Length == 2:
                    foreach (var product in new ProductService().GetProducts(args[1]))
                    {
                        var taxonomy = product.Taxonomy == null ? "" : string.Join(", ", product.Taxonomy.Select(t => t.AspectDisplay + ": " + t.ValueDisplay));
                        Console.WriteLine($"{product.Id}\t{product.Ctn}\t{product.SapNumber}\t{product.CadResourceUrl}\t{taxonomy}");
                    }

                    return 0;
                case "save" when args.Length >= 3:
                    new ProjectService().SaveProject(ProjectType.FireDetection, args[1], SampleProject(args[2], args.Skip(3)));
                    return 0;
                case "load" when args.Length == 2:
                    Print(new ProjectService().LoadProject(ProjectType.FireDetection, args[1]));
                    return 0;
                default:
                    Console.Error.WriteLine("usage: language [-Language=xx] | products LANG | save FILE.ifc PROJECT [CTN ...] | load FILE.ifc");
                    return 2;
            }
        }

        /// <summary>One panel with one loop holding one device of each product given.</summary>
        private static Project SampleProject(string name, IEnumerable<string> ctns)
        {
            var devices = ctns.Select(ctn => new Device(new Dictionary<object, object> { { IfcCustomAttributes.ProductId, ctn } }) { Name = ctn, Quantity = 1 }).ToList();
            var panel = new Panel(new List<Loop> { new Loop(devices) { Name = "Loop 1" } }) { Name = "Panel 1" };
            return new Project { Name = name, System = new ProjectSystem(new List<Panel> { panel }, new List<Loop>(), new List<Device>()) { Name = name } };
        }

        private static void Print(Project project)
        {
            Console.WriteLine("Project " + project.Name);
            foreach (var panel in project.System.Panels)
            {
                Console.WriteLine("  Panel " + panel.Name);
                foreach (var loop in panel.Loops)
                {
                    Console.WriteLine("    Loop " + loop.Name);
                    foreach (var device in loop.Devices)
                    {
                        Console.WriteLine($"      {device.Quantity} x {device.Name} ({device.Properties[IfcCustomAttributes.ProductId]})");
                    }
                }
            }
        }
    }
}
