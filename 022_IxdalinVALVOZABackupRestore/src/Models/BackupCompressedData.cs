/*
 * Carries the same backup sections as BackupData, but each one as a string; device assignments
 * stay a sequence of strings where BackupData has a sequence of sequences. Every section is
 * required to be non-null, and the object cannot change after construction.
 */
using System;
using System.Collections.Generic;

namespace Ixdalin.VALVOZA.BackupRestore.Models;

public sealed record BackupCompressedData
{
    public BackupCompressedData(
        string devices,
        string deviceGroups,
        IEnumerable<string> deviceAssignments,
        string persons,
        string accessProfiles,
        string smartKeyProfiles,
        string personToSync,
        string configurations,
        string version)
    {
        Devices = devices ?? throw new ArgumentNullException(nameof(devices));
        DeviceGroups = deviceGroups ?? throw new ArgumentNullException(nameof(deviceGroups));
        DeviceAssignments = deviceAssignments ?? throw new ArgumentNullException(nameof(deviceAssignments));
        Persons = persons ?? throw new ArgumentNullException(nameof(persons));
        AccessProfiles = accessProfiles ?? throw new ArgumentNullException(nameof(accessProfiles));
        SmartKeyProfiles = smartKeyProfiles ?? throw new ArgumentNullException(nameof(smartKeyProfiles));
        PersonToSync = personToSync ?? throw new ArgumentNullException(nameof(personToSync));
        Configurations = configurations ?? throw new ArgumentNullException(nameof(configurations));
        // Version is the only argument without a null check, so it may be null.
        Version = version;
    }

    public string Devices { get; }
    public string DeviceGroups { get; }
    /// <summary>
    /// Record equality compares this sequence by reference, not by its elements.
    /// </summary>
    public IEnumerable<string> DeviceAssignments { get; }
    public string Persons { get; }
    public string AccessProfiles { get; }
    public string SmartKeyProfiles { get; }
    public string PersonToSync { get; }
    public string Configurations { get; }
    public string Version { get; }
}
