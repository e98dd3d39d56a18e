/*
 * Maps PersonSmartKeyType to its lookup table in the default schema, with a key that the caller
 * supplies and a required name.
 */
using System.Diagnostics.CodeAnalysis;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Infrastructure.Constants;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Ixdalin.VALVOZA.Infrastructure.EntityConfigurations;

[ExcludeFromCodeCoverage]
public sealed class PersonSmartKeyTypeConfiguration : IEntityTypeConfiguration<PersonSmartKeyType>
{
    public void Configure(EntityTypeBuilder<PersonSmartKeyType> builder)
    {
        builder.ToTable(DatabaseConstants.PersonSmartKeyTypeTableName, DatabaseConstants.DefaultSchema);

        builder.HasKey(e => e.Id);
        // The database never generates Id values here, so each inserted row must carry its own
        // unique Id.
        builder.Property(e => e.Id).ValueGeneratedNever().IsRequired();

        // The column is created NOT NULL with a maximum length of 200.
        builder.Property(e => e.Name).HasMaxLength(200).IsRequired();
    }
}
