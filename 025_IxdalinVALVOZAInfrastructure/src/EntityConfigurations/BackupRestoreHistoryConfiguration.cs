/*
 * Maps the backup and restore history entity to the valvoza.backupRestoreHistory table: time and
 * action are required, the text columns have length caps, and the row version guards against
 * concurrent updates.
 */
using System.Diagnostics.CodeAnalysis;

using Ixdalin.VALVOZA.Domain.AggregatesModel.BackupRestoreHistoryAggregate;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Ixdalin.VALVOZA.Infrastructure.EntityConfigurations;

[ExcludeFromCodeCoverage]
public sealed class BackupRestoreHistoryConfiguration : IEntityTypeConfiguration<BackupRestoreHistory>
{
    public void Configure(EntityTypeBuilder<BackupRestoreHistory> builder)
    {
        builder.ToTable("backupRestoreHistory", "valvoza");
        builder.HasKey(e => e.Id);
        builder.Property(e => e.RowVersion).IsRowVersion();

        _ = builder.Property(e => e.HistoryTime)
            .IsRequired();
        _ = builder.Property(e => e.Action)
            .IsRequired();
        _ = builder.Property(e => e.Username)
            .HasMaxLength(100);
        _ = builder.Property(e => e.ErrorLocalizationKey)
            .HasMaxLength(200);
        _ = builder.Property(e => e.ErrorMessage)
            .HasMaxLength(2048);
        // These two are mapped by convention, with no extra settings.
        _ = builder.Property(e => e.Acknowledged);
        _ = builder.Property(e => e.BackupDate);

        // When the creation date is left at its CLR default, the insert omits it and SQL Server
        // stores the current UTC time instead.
        _ = builder.Property(e => e.CreationDate)
            .HasDefaultValueSql("SYSUTCDATETIME()");
    }
}
