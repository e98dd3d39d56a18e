/*
 * Groups the domain aggregates of one backup into a single immutable record, with one sequence per
 * aggregate type plus a version string. BackupFile pairs it with a header, and
 * BackupCompressedData holds the same sections in string form.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.AccessProfileAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.ConfigurationAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonToSyncAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.SmartKeyProfileAggregate;
using System;
using System.Collections.Generic;

namespace Ixdalin.VALVOZA.BackupRestore.Models;

public sealed record BackupData
{
    /// <summary>
    /// Each sequence is stored as passed, without being copied or enumerated, so a deferred query
    /// passed in runs again every time its property is enumerated.
    /// </summary>
    public BackupData(
        IEnumerable<Device> devices,
        IEnumerable<DeviceGroup> deviceGroups,
        IEnumerable<IEnumerable<DeviceAssignment>> deviceAssignments,
        IEnumerable<Person> persons,
        IEnumerable<AccessProfile> accessProfiles,
        IEnumerable<SmartKeyProfile> smartKeyProfiles,
        IEnumerable<PersonToSync> personToSync,
        IEnumerable<Configuration> configurations,
        string version)
    {
        Devices = devices ?? throw new ArgumentNullException(nameof(devices));
        DeviceGroups = deviceGroups ?? throw new ArgumentNullException(nameof(deviceGroups));
        // Device assignments are a sequence of sequences, and the null check covers only the outer
        // sequence, not the inner ones.
        DeviceAssignments = deviceAssignments ?? throw new ArgumentNullException(nameof(deviceAssignments));
        Persons = persons ?? throw new ArgumentNullException(nameof(persons));
        AccessProfiles = accessProfiles ?? throw new ArgumentNullException(nameof(accessProfiles));
        SmartKeyProfiles = smartKeyProfiles ?? throw new ArgumentNullException(nameof(smartKeyProfiles));
        PersonToSync = personToSync ?? throw new ArgumentNullException(nameof(personToSync));
        Configurations = configurations ?? throw new ArgumentNullException(nameof(configurations));
        // Version, unlike the sequences, may be null.
        Version = version;
    }

    /// <summary>
    /// Record equality compares these sequence properties by reference, so two instances built from
    /// separate lists with equal contents are not equal.
    /// </summary>
    public IEnumerable<Device> Devices { get; }
    public IEnumerable<DeviceGroup> DeviceGroups { get; }
    public IEnumerable<IEnumerable<DeviceAssignment>> DeviceAssignments { get; }
    public IEnumerable<Person> Persons { get; }
    public IEnumerable<AccessProfile> AccessProfiles { get; }
    public IEnumerable<SmartKeyProfile> SmartKeyProfiles { get; }
    public IEnumerable<PersonToSync> PersonToSync { get; }
    public IEnumerable<Configuration> Configurations { get; }
    public string Version { get; }
}
