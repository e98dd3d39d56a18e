using System.Security.Claims;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.Extensions.DependencyInjection;

namespace Ixdalin.Ace.VisitorManagement.Data;

/// <summary>
/// Every save may be silently dropped while the current user is in preview mode; see SkipChange.
/// </summary>
public class VMContext : DbContext
{
    /// <summary>
    /// May be null. SkipChange then lets every save through.
    /// </summary>
    private readonly IServiceScopeFactory ScopeFactory;
    
    public VMContext(DbContextOptions<VMContext> options, IServiceScopeFactory scopeFactory)
        : base(options)
    {
        ScopeFactory = scopeFactory;
    }

    public virtual DbSet<Visit> Visits { get; set; }
    public virtual DbSet<Visitor> Visitors { get; set; }
    public virtual DbSet<File> Files { get; set; }
    public virtual DbSet<Card> Cards { get; set; }
    public virtual DbSet<VisitCard> VisitCards { get; set; }
    public virtual DbSet<TempCard> TempCards { get; set; }
    public virtual DbSet<VisitorFile> VisitorFiles { get; set; }
    public virtual DbSet<ConfigurationSystem> ConfigurationSystems { get; set; }
    public virtual DbSet<ConfigurationSystemText> ConfigurationSystemTexts { get; set; }
    public virtual DbSet<PreviewConfigurationSystem> PreviewConfigurationSystems { get; set; }
    public virtual DbSet<PreviewConfigurationSystemText> PreviewConfigurationSystemTexts { get; set; }
    public virtual DbSet<LegalDocument> LegalDocuments { get; set; }
    public virtual DbSet<Setting> Settings { get; set; }
    public virtual DbSet<EmailTemplate> EmailTemplates { get; set; }
    public virtual DbSet<Notification> Notifications { get; set; }

    /// <summary>
    /// SQLite (Provider=Sqlite) cannot compare or order DateTimeOffset values in queries; there they are
    /// stored as a binary number (ticks with offset) instead.
    /// </summary>
    protected override void ConfigureConventions(ModelConfigurationBuilder configurationBuilder)
    {
        // Both the plain and the nullable forms need the converter; leaving one out would break
        // comparisons or ordering on those columns in SQLite.
        if (Database.ProviderName == "Microsoft.EntityFrameworkCore.Sqlite")
        {
            configurationBuilder.Properties<DateTimeOffset>().HaveConversion<DateTimeOffsetToBinaryConverter>();
            configurationBuilder.Properties<DateTimeOffset?>().HaveConversion<DateTimeOffsetToBinaryConverter>();
        }
    }

    /// <summary>
    /// OnModelCreating
    /// </summary>
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        base.OnModelCreating(modelBuilder);
        modelBuilder.Entity<Visit>(p =>
        {
            // Key order matters. A query must filter on IsDelete first to use this index, and the
            // included columns avoid extra lookups for arrival and departure times.
            p.HasIndex(p => new { p.IsDelete, p.StatusInOutID, p.StatusApproveID, p.CreationDate })
                .IncludeProperties(p => new { p.ExpArrival, p.ExpDeparture, p.VisitorID, p.Arrival, p.Departure });
        });

        modelBuilder.Entity<Visit>(p =>
        {
            // Key order fits lookups of non-deleted visits per visitor by retention state, ordered
            // by UpdateDate.
            p.HasIndex(p => new { p.IsDelete, p.VisitorID, p.WasAppliedRetentionPolicy, p.UpdateDate });
        });

        modelBuilder.Entity<Visitor>(p =>
        {
            // Not unique, so the same UniqueID may appear on several rows, deleted or not.
            p.HasIndex(p => new { p.IsDelete, p.UniqueID });
        });

        modelBuilder.Entity<Visitor>(p =>
        {
            // Not unique, so the same ACEVisitorID may appear on several rows.
            p.HasIndex(p => new { p.IsDelete, p.ACEVisitorID });
        });

        // Relations to Visitor and File are declared explicitly; the relation to Visit is left to
        // convention.
        modelBuilder.Entity<VisitorFile>().HasOne(t => t.Visitor).WithMany(t => t.VisitorFiles).HasForeignKey(t => t.VisitorID);
        modelBuilder.Entity<VisitorFile>().HasOne(t => t.File).WithMany(t => t.VisitorFiles).HasForeignKey(t => t.FileID);

        // Composite keys: Group and Key, plus Language for texts and PersonID for preview rows.
        modelBuilder.Entity<ConfigurationSystem>().HasKey(gu => new { gu.Group, gu.Key });
        modelBuilder.Entity<ConfigurationSystemText>().HasKey(gu => new { gu.Group, gu.Key, gu.Language });
        modelBuilder.Entity<PreviewConfigurationSystem>().HasKey(gu => new { gu.Group, gu.Key, gu.PersonID });
        modelBuilder.Entity<PreviewConfigurationSystemText>().HasKey(gu => new { gu.Group, gu.Key, gu.Language, gu.PersonID });

        ConfigurationHelper.FillDefaultValue(modelBuilder);
    }


    /// <summary>
    /// Control the ability to change records for preview mode.
    /// If the current user has active preview mode and records other than preview configuration are changed,
    /// the changes are not saved.
    /// During execution from a background job there is no HttpContext, in this case the check is skipped.
    /// </summary>
    public override int SaveChanges(bool acceptAllChangesOnSuccess)
    {
        // Returns 1 without writing anything, so callers see a success count even though nothing
        // was saved. Tracked changes stay pending, so a later save on the same context still
        // carries them.
        if (SkipChange())
            return 1;
        return base.SaveChanges(acceptAllChangesOnSuccess);
    }

    /// <summary>
    /// Control the ability to change records for preview mode.
    /// If the current user has active preview mode and records other than preview configuration are changed,
    /// the changes are not saved.
    /// During execution from a background job there is no HttpContext, in this case the check is skipped.
    /// </summary>
    public override async Task<int> SaveChangesAsync(
        bool acceptAllChangesOnSuccess,
        CancellationToken cancellationToken = default(CancellationToken))
    {
        // Same rule as the synchronous SaveChanges: returns 1 and leaves the changes pending.
        if (SkipChange())
            return 1;

        return await base.SaveChangesAsync(acceptAllChangesOnSuccess, cancellationToken);
    }

    /// <summary>
    /// Skip change records for preview mode.
    /// </summary>
    private bool SkipChange()
    {
        // True means the save is skipped; nothing is thrown.
        bool throwException = false;

        if (ScopeFactory == null)
        {
            return false;
        }

        using var scope = ScopeFactory.CreateScope();
        // With no HttpContext, as in background jobs, the claim is null and the save goes through.
        var activePreviewModeClaim = scope.ServiceProvider.GetRequiredService<IHttpContextAccessor>()
                .HttpContext?.User?.Claims?.FirstOrDefault(f => f.Type == "IsActivePreviewMode");

        // Only the exact value "1" turns preview mode on. Any other value, or a missing claim,
        // lets the save proceed.
        if (activePreviewModeClaim?.Value != "1")
            return throwException;

        // A single Added, Modified or Deleted entity other than a preview configuration blocks the
        // whole save, including preview rows in the same batch.
        foreach (var entry in ChangeTracker.Entries())
        {
            // Skip PreviewConfigurationSystem and PreviewConfigurationSystemText
            if (entry.State != EntityState.Unchanged && entry.State != EntityState.Detached
                && !(entry.Entity is PreviewConfigurationSystem) && !(entry.Entity is PreviewConfigurationSystemText))
                throwException = true;
        }

        return throwException;
    }
}
