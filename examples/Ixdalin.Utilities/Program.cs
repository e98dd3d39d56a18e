using System;
using System.IO;
using Ixdalin.Utilities;
using Ixdalin.Utilities.EncryptedConfiguration;
using ManifestFile = Ixdalin.Utilities.Manifest.Manifest;

namespace Ixdalin.Utilities.Example
{
    /// <summary>
    /// Example of the Ixdalin.Utilities jobs that no program of the repo starts:
    ///   manifest make|verify DIR      write DIR/Manifest.MD5, or list the files that differ from it
    ///   config write|read FILE        write the default configuration encrypted, or read it back
    ///   oem                           OEM information through CIM/WMI (Windows only)
    /// </summary>
    public class ExampleConfiguration
    {
        public string Server { get; set; } = "localhost";

        public int Port { get; set; } = 6792;
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            var command = string.Join(" ", args, 0, Math.Min(2, args.Length));
            switch (command)
            {
                case "manifest make":
                    new ManifestFile().MakeManifest(args[2]);
                    Console.WriteLine("Written " + Path.Combine(args[2], "Manifest.MD5"));
                    return 0;
                case "manifest verify":
                    return VerifyManifest(args[2]);
                case "config write":
                    new DefaultConfigurationWriter<ExampleConfiguration>().WriteEncrypted(args[2]);
                    Console.WriteLine("Written " + args[2]);
                    return 0;
                case "config read":
                    var result = new ConfigurationReader<ExampleConfiguration>().Read(args[2], out var configuration);
                    Console.WriteLine(result.ConfigurationState + (configuration == null ? string.Empty : ": " + configuration.Server + ":" + configuration.Port));
                    foreach (var error in result.Errors)
                    {
                        Console.WriteLine(error);
                    }

                    return result.ConfigurationState == ConfigurationState.Ok ? 0 : 1;
                case "oem":
                    var oemInfo = new CimOemInfoProvider().GetOemInfo();
                    Console.WriteLine("{0} {1} SKU {2} serial {3}", oemInfo.Manufacturer, oemInfo.Model, oemInfo.SKU, oemInfo.SerialNumber);
                    return 0;
                default:
                    Console.WriteLine("usage: manifest make|verify DIR | config write|read FILE | oem");
                    return 2;
            }
        }

        private static int VerifyManifest(string directory)
        {
            var manifest = new ManifestFile();
            bool verified;
            using (var reader = new StreamReader(Path.Combine(directory, "Manifest.MD5")))
            {
                verified = manifest.VerifyManifest(directory, reader);
            }

            Print(manifest, "not verified", ManifestFile.MNFST_UNVERIFIED_FILES);
            Print(manifest, "not in the manifest", ManifestFile.MNFST_EXTRA_FILES_ONLY);
            Print(manifest, "missing", ManifestFile.MNFST_EXTRA_FILES_ONLY | ManifestFile.MNFST_MANIFEST_FILE_IS_TARGET);
            Console.WriteLine(verified ? "Manifest verified" : "Manifest differs");
            return verified ? 0 : 1;
        }

        private static void Print(ManifestFile manifest, string what, long flags)
        {
            manifest.SetSearchPattern(".*", new DateTime(0), flags);
            for (var entry = manifest.GetFirst(); entry != null; entry = manifest.GetNext())
            {
                Console.WriteLine(what + ": " + entry.Filename);
            }
        }
    }
}
