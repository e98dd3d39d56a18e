/*
 * Stores DeviceHistory entries in valvoza.deviceHistory, each with a time, an action, the device
 * it concerns and optional error details, plus a row version and a UTC creation-date default.
 */
namespace Ixdalin.VALVOZA.Infrastructure.EntityConfigurations;

using Domain.AggregatesModel.DeviceHistoryAggregate;
using Domain.Events.Synchronization;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Maps DeviceHistory to valvoza.deviceHistory, one row per recorded device action.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed class DeviceHistoryConfiguration : IEntityTypeConfiguration<DeviceHistory>
{
    public void Configure(EntityTypeBuilder<DeviceHistory> builder)
    {
        builder.ToTable("deviceHistory", "valvoza");

        builder.HasKey(e => e.Id);

        builder.Property(person => person.RowVersion).IsRowVersion();

        builder.Property(e => e.HistoryTime)
            .IsRequired();

        builder.Property(e => e.Action)
            .IsRequired();

        builder.Property(e => e.DeviceId)
            .IsRequired();

        // A device collects many history rows, so this index is not unique and speeds up reads
        // filtered by DeviceId.
        builder.HasIndex(e => e.DeviceId);

        builder.Property(e => e.ErrorType);

        // ErrorType above has only conventional mapping, while the two error text columns get
        // limits of 200 and 2048 characters.
        builder.Property(e => e.ErrorLocalizationKey)
            .HasMaxLength(200);

        builder.Property(e => e.ErrorMessage)
            .HasMaxLength(2048);

        builder.Property(e => e.CreationDate)
            .HasDefaultValueSql("SYSUTCDATETIME()");
    }
}
