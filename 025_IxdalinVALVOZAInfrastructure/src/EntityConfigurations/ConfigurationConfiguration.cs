/*
 * Maps configuration entries to the valvoza.configurations table as required key and value pairs,
 * where each key is unique and at most 64 characters long.
 */
using System.Diagnostics.CodeAnalysis;

using Ixdalin.VALVOZA.Domain.AggregatesModel.ConfigurationAggregate;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Ixdalin.VALVOZA.Infrastructure.EntityConfigurations;

[ExcludeFromCodeCoverage]
public sealed class ConfigurationConfiguration : IEntityTypeConfiguration<Configuration>
{
    public void Configure(EntityTypeBuilder<Configuration> builder)
    {
        builder.ToTable("configurations", "valvoza");
        builder.HasKey(e => e.Id);
        builder.Property(e => e.RowVersion).IsRowVersion();

        _ = builder.Property(e => e.Key)
            .HasMaxLength(64)
            .IsRequired();
        _ = builder.Property(e => e.Value)
            .IsRequired();
        // Saving a second entry with a key already stored fails in the database rather than
        // creating a duplicate.
        _ = builder.HasIndex(x => x.Key)
            .IsUnique();
        _ = builder.Property(e => e.CreationDate)
            .HasDefaultValueSql("SYSUTCDATETIME()");
    }
}
