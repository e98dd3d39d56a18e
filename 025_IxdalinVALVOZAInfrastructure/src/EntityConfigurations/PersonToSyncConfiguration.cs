/*
 * Maps PersonToSync to the persons2sync table, with optimistic concurrency, one row per
 * ACEPersonId and a creation date set by the database.
 */
using System.Diagnostics.CodeAnalysis;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonToSyncAggregate;
using Ixdalin.VALVOZA.Infrastructure.Constants;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Ixdalin.VALVOZA.Infrastructure.EntityConfigurations;

[ExcludeFromCodeCoverage]
public sealed class PersonToSyncConfiguration : IEntityTypeConfiguration<PersonToSync>
{
    public void Configure(EntityTypeBuilder<PersonToSync> builder)
    {
        builder.ToTable(DatabaseConstants.PersonToSyncTableName, DatabaseConstants.DefaultSchema);

        builder.HasKey(e => e.Id);
        // RowVersion is a concurrency token: an update whose stored version has changed raises
        // DbUpdateConcurrencyException.
        builder.Property(e => e.RowVersion).IsRowVersion();

        builder.Property(e => e.ACEPersonId).HasMaxLength(16).IsRequired();
        // The unique index makes a second row with the same ACEPersonId fail on insert.
        builder.HasIndex(x => x.ACEPersonId).IsUnique();

        // SYSUTCDATETIME() is SQL Server-specific; the database fills CreationDate when the insert
        // omits it.
        builder.Property(e => e.CreationDate).HasDefaultValueSql("SYSUTCDATETIME()");
    }
}
