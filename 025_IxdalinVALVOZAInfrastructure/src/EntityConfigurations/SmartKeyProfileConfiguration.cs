/*
 * Maps SmartKeyProfile to the smartKeyProfiles table, with optimistic concurrency, unique names
 * and a creation date set by the database.
 */
using System.Diagnostics.CodeAnalysis;
using Ixdalin.VALVOZA.Domain.AggregatesModel.SmartKeyProfileAggregate;
using Ixdalin.VALVOZA.Infrastructure.Constants;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Ixdalin.VALVOZA.Infrastructure.EntityConfigurations;

[ExcludeFromCodeCoverage]
public sealed class SmartKeyProfileConfiguration : IEntityTypeConfiguration<SmartKeyProfile>
{
    public void Configure(EntityTypeBuilder<SmartKeyProfile> builder)
    {
        builder.ToTable(DatabaseConstants.SmartKeyProfileTableName, DatabaseConstants.DefaultSchema);

        builder.HasKey(e => e.Id);
        // A stale RowVersion on update raises DbUpdateConcurrencyException instead of overwriting.
        builder.Property(e => e.RowVersion).IsRowVersion();

        builder.Property(e => e.Name).HasMaxLength(64).IsRequired();
        // Two profiles with the same Name cannot both be stored; the second insert fails on this
        // index.
        builder.HasIndex(x => x.Name).IsUnique();

        // The database supplies the current UTC time when an insert leaves CreationDate to the
        // default.
        builder.Property(e => e.CreationDate).HasDefaultValueSql("SYSUTCDATETIME()");
    }
}
