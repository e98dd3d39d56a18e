/*
 * Maps access profiles to the valvoza.accessProfiles table, with a required, unique name of at
 * most 64 characters and a creation date filled in by the database.
 */
using System.Diagnostics.CodeAnalysis;

using Ixdalin.VALVOZA.Domain.AggregatesModel.AccessProfileAggregate;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Ixdalin.VALVOZA.Infrastructure.EntityConfigurations;

[ExcludeFromCodeCoverage]
public sealed class AccessProfileConfiguration : IEntityTypeConfiguration<AccessProfile>
{
    public void Configure(EntityTypeBuilder<AccessProfile> builder)
    {
        builder.ToTable("accessProfiles", "valvoza");
        builder.HasKey(e => e.Id);
        builder.Property(e => e.RowVersion).IsRowVersion();

        _ = builder.Property(e => e.Name)
            .HasMaxLength(64)
            .IsRequired();
        // Saving a second profile whose name is already stored makes the insert fail in the
        // database.
        _ = builder.HasIndex(x => x.Name)
            .IsUnique();
        _ = builder.Property(e => e.CreationDate)
            .HasDefaultValueSql("SYSUTCDATETIME()");
    }
}
