/*
 * Stores DeviceGroup in valvoza.deviceGroups with a unique name, a SMALLINT order (-32768 to
 * 32767), a row-version concurrency token and a SQL Server UTC creation-date default.
 */
namespace Ixdalin.VALVOZA.Infrastructure.EntityConfigurations;

using Domain.AggregatesModel.DeviceGroupAggregate;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Maps DeviceGroup to valvoza.deviceGroups; groups can nest through an optional parent group.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed class DeviceGroupConfiguration : IEntityTypeConfiguration<DeviceGroup>
{
    public void Configure(EntityTypeBuilder<DeviceGroup> builder)
    {
        builder.ToTable("deviceGroups", "valvoza");

        builder.HasKey(e => e.Id);

        builder.Property(person => person.RowVersion).IsRowVersion();

        builder.Property(e => e.Name)
            .HasMaxLength(200)
            .IsRequired();

        builder.HasIndex(x => x.Name)
                .IsUnique();

        builder.Property(e => e.Order)
            .HasColumnType("SMALLINT")
            .IsRequired();

        // Groups nest through the nullable shadow ParentDeviceGroupId, where null means the group
        // has no parent. WithMany names no collection, so a parent cannot list its children
        // through a navigation.
        builder.HasOne(e => e.ParentDeviceGroup)
            .WithMany()
            .HasForeignKey("ParentDeviceGroupId");

        builder.Property(e => e.CreationDate)
            .HasDefaultValueSql("SYSUTCDATETIME()");
    }
}
