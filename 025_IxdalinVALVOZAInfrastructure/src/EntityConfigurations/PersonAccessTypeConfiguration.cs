/*
 * Maps PersonAccessType to valvoza.personAccessTypes as a small lookup table of id and name.
 */
namespace Ixdalin.VALVOZA.Infrastructure.EntityConfigurations;

using Domain.AggregatesModel.PersonAggregate;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Diagnostics.CodeAnalysis;

[ExcludeFromCodeCoverage]
public sealed class PersonAccessTypeConfiguration : IEntityTypeConfiguration<PersonAccessType>
{
    public void Configure(EntityTypeBuilder<PersonAccessType> builder)
    {
        builder.ToTable("personAccessTypes", "valvoza");

        builder.HasKey(e => e.Id);

        // Because of ValueGeneratedNever, each row must be inserted with its Id already set, and
        // inserting an existing Id fails on the key.
        builder.Property(e => e.Id)
            .ValueGeneratedNever()
            .IsRequired();

        builder.Property(e => e.Name)
            .HasMaxLength(200)
            .IsRequired();
    }
}
