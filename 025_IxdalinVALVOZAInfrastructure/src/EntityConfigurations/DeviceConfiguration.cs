/*
 * Tells EF Core how to store Device: the main row goes to valvoza.devices, the network address and
 * product id go to two side tables keyed by the owning DeviceId, and shadow foreign keys link each
 * device to a synchronization status, an optional group and its assignments.
 */
namespace Ixdalin.VALVOZA.Infrastructure.EntityConfigurations;

using Domain.AggregatesModel.DeviceAggregate;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Maps Device to valvoza.devices, with two owned value objects split into their own tables keyed by
/// DeviceId.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed class DeviceConfiguration : IEntityTypeConfiguration<Device>
{
    public void Configure(EntityTypeBuilder<Device> builder)
    {
        builder.ToTable("devices", "valvoza");

        builder.HasKey(e => e.Id);

        // This is a database-generated row version used as a concurrency token, so saving a device
        // whose stored version has changed since it was read fails instead of overwriting the
        // other change.
        builder.Property(person => person.RowVersion).IsRowVersion();

        builder.Property(e => e.Name)
            .HasMaxLength(200)
            .IsRequired();

        // Because this index is unique, inserting a second device with an existing Name fails in
        // the database.
        builder.HasIndex(x => x.Name)
                .IsUnique();

        builder.Property(e => e.Description)
            .HasMaxLength(200);

        builder.Property(e => e.Order)
            .HasColumnType("SMALLINT")
            .IsRequired();

        builder.Property(e => e.Thumbprint)
            .HasMaxLength(200)
            .IsRequired();

        builder.Property(e => e.Secure)
            .HasDefaultValue(true);

        // owned types
        builder.OwnsOne(e => e.NetworkAddress, eb =>
        {
            eb.ToTable("deviceNetworkAddresses", "valvoza");
            // The shadow DeviceId is both the foreign key and the key of this side table, so a
            // device has at most one address row, and that row is deleted with its device.
            eb.WithOwner().HasForeignKey("DeviceId");
            eb.Property(ec => ec.IPV4)
                .HasMaxLength(25)
                .IsRequired();

            eb.Property(ec => ec.Port)
                .HasColumnType("int")
                .IsRequired();

            // This uniqueness spans all devices: two devices may share an IPV4 or a Port, but not
            // the same pair.
            eb.HasIndex(ec => new { ec.IPV4, ec.Port }).IsUnique();
        });

        builder.OwnsOne(e => e.ProductId, eb =>
        {
            eb.ToTable("deviceProductIds", "valvoza");
            eb.WithOwner().HasForeignKey("DeviceId");
            eb.Property(ec => ec.ProductId)
                .HasMaxLength(17)
                .IsRequired();
        });

        // This foreign key is required, so every device must point to an existing status, while
        // the DeviceGroupId below has no IsRequired and may stay null.
        builder.HasOne(e => e.SynchronizationStatus)
            .WithMany()
            .HasForeignKey("DeviceSynchronizationStatusId")
            .IsRequired();

        builder.HasOne(e => e.DeviceGroup)
            .WithMany()
            .HasForeignKey("DeviceGroupId");

        // DeviceId lives in the assignment table, and PersonConfiguration ties the same
        // assignments to Person.
        builder.HasMany(e => e.DeviceAssignments)
            .WithOne(e => e.Device)
            .HasForeignKey("DeviceId");

        builder.Property(e => e.CreationDate)
            .HasDefaultValueSql("SYSUTCDATETIME()");
    }
}
