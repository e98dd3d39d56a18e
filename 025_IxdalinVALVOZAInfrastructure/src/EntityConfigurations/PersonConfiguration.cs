/*
 * Stores Person in valvoza.persons and spreads its value objects over four side tables
 * (personNames, personSmartKeys, personAccesses and personPasscodes), each keyed by the owning
 * PersonId. Language, smart key profile and type, and access profile and type are reached through
 * shadow foreign keys, and device assignments link persons to devices.
 */
namespace Ixdalin.VALVOZA.Infrastructure.EntityConfigurations;

using Domain.AggregatesModel.PersonAggregate;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Maps Person to valvoza.persons, with name, smart key, access and passcode stored as owned types in
/// separate tables keyed by PersonId.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed class PersonConfiguration : IEntityTypeConfiguration<Person>
{
    public void Configure(EntityTypeBuilder<Person> builder)
    {
        builder.ToTable("persons", "valvoza");

        builder.HasKey(e => e.Id);

        builder.Property(e => e.RowVersion).IsRowVersion();

        builder.Property(e => e.ACEPersonId)
            .HasMaxLength(16);

        builder.Property(e => e.IsMultiDeviceUser);

        builder.Property(e => e.PhoneNumber)
            .HasMaxLength(32);

        builder.OwnsOne(e => e.Name, eb =>
        {
            eb.ToTable("personNames", "valvoza");

            // PersonId is both the foreign key and the key of the side table, so a person has at
            // most one name row. The same holds for the other three owned types.
            eb.WithOwner().HasForeignKey("PersonId");

            eb.Property(e => e.FirstName)
                .HasMaxLength(32)
                .IsRequired();

            eb.Property(e => e.LastName)
                .HasMaxLength(32)
                .IsRequired();
        });

        builder.OwnsOne(e => e.SmartKey, eb =>
        {
            eb.ToTable("personSmartKeys", "valvoza");
            eb.WithOwner().HasForeignKey("PersonId");
            // Foreign keys declared inside an owned type become columns of its side table, so
            // SmartKeyProfileId and PersonSmartKeyTypeId sit in personSmartKeys, not in persons.
            eb.HasOne(ec => ec.Profile)
                .WithMany()
                .HasForeignKey("SmartKeyProfileId")
                .IsRequired();

            eb.HasOne(ec => ec.SmartKeyType)
                .WithMany()
                .HasForeignKey("PersonSmartKeyTypeId")
                .IsRequired();
        });

        builder.OwnsOne(e => e.Access, eb =>
        {
            eb.ToTable("personAccesses", "valvoza");

            eb.WithOwner().HasForeignKey("PersonId");

            eb.Property(ec => ec.AccessStartDate)
                .IsRequired();

            eb.Property(ec => ec.AccessEndDate);

            eb.Property(ec => ec.IsActive);

            eb.Property(ec => ec.IsForcedPasswordChange);

            eb.Property(ec => ec.IsUseExtendedDelay);

            eb.Property(ec => ec.LoginID)
                .HasMaxLength(3);

            // AccessProfileId has no IsRequired, so an access row may have no profile, while the
            // PersonAccessTypeId below must always point to an existing row.
            eb.HasOne(e => e.AccessProfile)
               .WithMany()
               .HasForeignKey("AccessProfileId");

            eb.HasOne(ec => ec.AccessType)
                .WithMany()
                .HasForeignKey("PersonAccessTypeId")
                .IsRequired();
        });

        builder.OwnsOne(e => e.Passcode, eb =>
        {
            eb.ToTable("personPasscodes", "valvoza");

            eb.WithOwner().HasForeignKey("PersonId");

            // Both passcode columns are required, so saving fails if either Value or PreviousValue
            // is null.
            eb.Property(ec => ec.Value)
                .IsRequired();

            eb.Property(ec => ec.PreviousValue)
                .IsRequired();
        });

        builder.HasOne(e => e.Language)
            .WithMany()
            .HasForeignKey("PersonLanguageId")
            .IsRequired();

        // Together with DeviceConfiguration, each assignment row carries a PersonId and a
        // DeviceId, linking one person to one device.
        builder.HasMany(e => e.DeviceAssignments)
            .WithOne(e => e.Person)
            .HasForeignKey("PersonId");

        builder.Property(e => e.CreationDate)
            .HasDefaultValueSql("SYSUTCDATETIME()");
    }
}
