/*
 * Adds two model-building steps: encrypting marked string columns through a shared value
 * converter, and seeding lookup tables from each enumeration's List(). UseColumnEncryption only
 * sees entity types already in the model, so it must run after they are configured.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Reflection;

using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Attributes;
using Ixdalin.VALVOZA.Infrastructure.Cryptography;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Ixdalin.VALVOZA.Infrastructure.Extensions;

[ExcludeFromCodeCoverage]
internal static class ModelBuilderExtensions
{
    public static void UseColumnEncryption(
        this ModelBuilder modelBuilder, IEncryptionProvider encryptionProvider)
    {
        ArgumentNullException.ThrowIfNull(modelBuilder, nameof(modelBuilder));
        ArgumentNullException.ThrowIfNull(encryptionProvider, nameof(encryptionProvider));

        // One converter serves every encrypted column, since it holds nothing but the provider.
        var converter = new ColumnEncryptionConverter(encryptionProvider);

        foreach (var entityType in modelBuilder.Model.GetEntityTypes())
        {
            foreach (var property in entityType.GetProperties())
            {
                // Only string properties backed by a CLR property that carries
                // EncryptColumnAttribute qualify; shadow properties have no PropertyInfo, so both
                // the discriminator check and the null-propagating attribute test exclude them.
                if (property.ClrType == typeof(string)
                    && !IsDiscriminator(property)
                    && property.PropertyInfo?.GetCustomAttributes(typeof(EncryptColumnAttribute), false)?.Length > 0)
                {
                    // From here on, values pass through Encrypt when saved and through Decrypt
                    // when loaded.
                    property.SetValueConverter(converter);
                }
            }
        }
    }

    /// <summary>
    /// Registers the enumeration rows as seed data so that migrations insert them, and returns the
    /// builder for chaining.
    /// </summary>
    public static ModelBuilder SeedDefaultData(this ModelBuilder modelBuilder)
    {
        ArgumentNullException.ThrowIfNull(modelBuilder, nameof(modelBuilder));

        AddDeviceSynchronizationStatus(modelBuilder);
        AddDeviceAssignmentType(modelBuilder);
        AddPersonLanguage(modelBuilder);
        AddPersonSmartKeyType(modelBuilder);
        AddPersonAccessType(modelBuilder);

        return modelBuilder;
    }

    private static void AddDeviceSynchronizationStatus(ModelBuilder modelBuilder)
    {
        // Every value returned by List() becomes a seed row.
        modelBuilder.Entity<DeviceSynchronizationStatus>()
            .HasData(DeviceSynchronizationStatus.List());
    }

    private static void AddDeviceAssignmentType(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<DeviceAssignmentType>()
            .HasData(DeviceAssignmentType.List());
    }

    private static void AddPersonAccessType(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<PersonAccessType>()
            .HasData(PersonAccessType.List());
    }

    private static void AddPersonLanguage(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<PersonLanguage>()
            .HasData(PersonLanguage.List());
    }

    private static void AddPersonSmartKeyType(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<PersonSmartKeyType>()
            .HasData(PersonSmartKeyType.List());
    }

    /// <summary>
    /// Treats both a property named Discriminator and any property without a CLR member as not
    /// encryptable.
    /// </summary>
    private static bool IsDiscriminator(IMutableProperty property)
        => property.Name == "Discriminator" || property.PropertyInfo == null;

    private sealed class ColumnEncryptionConverter : ValueConverter<string, string>
    {
        /// <summary>
        /// The write direction calls Encrypt and the read direction calls Decrypt, with the
        /// provider captured in both lambdas.
        /// </summary>
        public ColumnEncryptionConverter(IEncryptionProvider provider, ConverterMappingHints? mappingHints = null)
            : base(x => provider.Encrypt(x), x => provider.Decrypt(x), mappingHints) { }
    }
}
