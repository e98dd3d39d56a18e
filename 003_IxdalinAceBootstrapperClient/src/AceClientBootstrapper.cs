/*
 * Registers a WiX bootstrapper application that installs one core package and removes an
 * incompatible ARH driver before the normal install flow begins. Run first reads the driver's
 * uninstall entry from the registry. If the installed version starts with the unsupported prefix,
 * it asks the user whether to uninstall. On Yes, it runs a silent msiexec uninstall and waits for
 * it to finish. On No, it ends the engine and sets the flag that stops base.Run.
 */
using Ixdalin.Ace.Bootstrapper.Common;
using Ixdalin.Ace.Bootstrapper.Common.Models;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using Microsoft.Win32;

[assembly: Microsoft.Tools.WindowsInstallerXml.Bootstrapper.BootstrapperApplication(typeof(Ixdalin.Ace.Bootstrapper.Client.AceClientBootstrapper))]

namespace Ixdalin.Ace.Bootstrapper.Client;

public class AceClientBootstrapper : AceBootstrapper
{
    /// <summary>
    /// The single core package is marked unskippable, so the base install flow treats it as
    /// required.
    /// </summary>
    public AceClientBootstrapper()
    {
        Title = "Peripheral Device Addon";

        var builder = new InstallSpecificationBuilder()
            .WithCorePackageIds(new [] { "PeripheralDeviceAddonHardwareSetup" })
            .WithUnskippableCorePackages();
        
        InstallSpecification = builder.AsInstallSpecification();
    }

    protected override InstallSpecification InstallSpecification { get; }

    private bool _arhUninstallDeclined;

    /// <summary>
    /// The driver check must finish before base.Run, because a decline has already quit the engine.
    /// </summary>
    protected override void Run()
    {
        Engine.Log(LogLevel.Verbose, "Launching custom AceClientBootstrapper UX");
        UnsupportedArhDriverVersionHack();

        if (_arhUninstallDeclined)
        {
            return;
        }

        base.Run();
    }


    private void UnsupportedArhDriverVersionHack()
    {

        // Opening the 64-bit view and naming WOW6432Node explicitly reaches the 32-bit uninstall
        // entries whatever the process bitness.
        using var localMachine64 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
        using var registryKey = localMachine64.OpenSubKey("SOFTWARE\\WOW6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{FDBD2D93-5807-43D0-B329-DDFBA767AE0A}");

        if (registryKey is null)
        {
            Engine.Log(LogLevel.Verbose, "ARH: No ARH driver detected");
            return;
        }

        // Checking the value names first lets a key without DisplayVersion count as no conflict.
        if (!registryKey.GetValueNames().Contains("DisplayVersion"))
        {
            Engine.Log(LogLevel.Verbose, "ARH: Registry available, but no display version");
            return;
        }

        var installedVersion = registryKey.GetValue("DisplayVersion")?.ToString();

        var supportedVersionHigh = "2.1.9.0";

        // workaround to support versions 2.1.9.0.x where x may be letters or digits
        if (installedVersion != null && !installedVersion.StartsWith(supportedVersionHigh))
        {
            Engine.Log(LogLevel.Verbose, $"ARH: Driver version {installedVersion} detected");
            return;
        }

        Engine.Log(LogLevel.Verbose, "ARH: Unsupported driver version detected");

        if (MessageBox.Show("Unsupported version of ARH Passport Reader x86 package detected.\nUninstall is required. Continue?", "Unsupported driver version detected", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
        {
            Engine.Log(LogLevel.Verbose, "ARH: User declined uninstallation. Stop installer");
            // Declining ends the whole application, and the flag keeps base.Run from
            // starting the normal flow.
            _arhUninstallDeclined = true;
            Application.Current?.Shutdown();
            Engine.Quit(1602);
            return;
        }

        // Output is redirected and no window is created, so the uninstall runs out of sight.
        var processInfo = new ProcessStartInfo
        {
            FileName = "msiexec",
            Arguments = "/x {FDBD2D93-5807-43D0-B329-DDFBA767AE0A} /quiet /norestart",
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
            CreateNoWindow = true
        };

        var process = new Process
        {
            StartInfo = processInfo,
        };

        Engine.Log(LogLevel.Verbose, "ARH: User accepted uninstallation. Start uninstallation process");
        // WaitForExit blocks until msiexec ends, so the base install flow starts only after
        // removal.
        process.Start();
        process.WaitForExit();
        Engine.Log(LogLevel.Verbose, "ARH: Uninstallation finished");
    }
}
