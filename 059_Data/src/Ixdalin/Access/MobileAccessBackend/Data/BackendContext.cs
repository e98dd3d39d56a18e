using Ixdalin.Access.MobileAccessBackend.Data.Models;
using Ixdalin.Access.MobileAccessBackend.Data.Models.Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Ixdalin.Access.MobileAccessBackend.Data;

/// <summary>
/// MAB Data Context.
/// </summary>
public class BackendContext(DbContextOptions<BackendContext> options) : DbContext(options)
{
    /// <summary>
    /// DBSet of Installers in MAB Data.
    /// </summary>
    public virtual DbSet<Installer> Installers { get; set; }

    /// <summary>
    /// DBSet of Invites  in MAB Data.
    /// </summary>
    public virtual DbSet<Invite> Invites { get; set; }

    /// <summary>
    /// DBSet of Setting  in MAB Data.
    /// </summary>
    public virtual DbSet<Setting> Settings { get; set; }

    /// <inheritdoc />
    protected override void ConfigureConventions(ModelConfigurationBuilder configurationBuilder)
    {
        // SQLite cannot compare or order DateTimeOffset text; stored as a number, the invite dates
        // can be filtered there as on SQL Server.
        if (Database.IsSqlite())
        {
            configurationBuilder.Properties<DateTimeOffset>().HaveConversion<DateTimeOffsetToBinaryConverter>();
        }
    }

    /// <inheritdoc />
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // Each installer row points at exactly one invite through InviteId, so two installers
        // cannot share an invite; the foreign key lives on Installer, not Invite.
        modelBuilder.Entity<Installer>()
            .HasOne(s => s.Invite)
            .WithOne(ins => ins.Installer)
            .HasForeignKey<Installer>(i => i.InviteId);

        // Saving an invite whose status changed since it was read throws a concurrency exception,
        // so two callers cannot both accept one invite.
        modelBuilder.Entity<Invite>()
            .Property(p => p.InviteStatus).IsConcurrencyToken();
    }
}
