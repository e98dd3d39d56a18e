using Ixdalin.Ace.CredentialManagement.Data.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System;
using Microsoft.Extensions.DependencyInjection;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.Ace.CredentialManagement.Data
{
    public class CMContext : DbContext
    {
        private readonly IServiceScopeFactory ScopeFactory;
        public CMContext(DbContextOptions<CMContext> options) : base(options)
        {
        }

        public CMContext(DbContextOptions<CMContext> options, IServiceScopeFactory scopeFactory) : base(options)
        {
            this.ScopeFactory = scopeFactory;
        }

        public virtual DbSet<Models.File> Files { get; set; }
        public virtual DbSet<Models.Card> Cards { get; set; }
        public virtual DbSet<Models.ConfigurationSystem> ConfigurationSystems { get; set; }
        public virtual DbSet<Models.ConfigurationSystemText> ConfigurationSystemTexts { get; set; }
        public virtual DbSet<Models.PreviewConfigurationSystem> PreviewConfigurationSystems { get; set; }
        public virtual DbSet<Models.PreviewConfigurationSystemText> PreviewConfigurationSystemTexts { get; set; }
        public virtual DbSet<LegalDocument> LegalDocuments { get; set; }
        public virtual DbSet<Setting> Settings { get; set; }
        public virtual DbSet<EmailTemplate> EmailTemplates { get; set; }
        public virtual DbSet<Models.Person> Persons { get; set; }
        public virtual DbSet<Models.PersonCard> PersonCards { get; set; }
        public virtual DbSet<PersonAuthorization> PersonAuthorizations { get; set; }

        /// <summary>
        /// SQLite cannot compare or order DateTimeOffset values in queries; on SQLite they are
        /// stored as a binary number (ticks with offset) instead.
        /// </summary>
        protected override void ConfigureConventions(ModelConfigurationBuilder configurationBuilder)
        {
            if (Database.ProviderName == "Microsoft.EntityFrameworkCore.Sqlite")
            {
                configurationBuilder.Properties<DateTimeOffset>().HaveConversion<DateTimeOffsetToBinaryConverter>();
                configurationBuilder.Properties<DateTimeOffset?>().HaveConversion<DateTimeOffsetToBinaryConverter>();
            }
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);

            modelBuilder.Entity<ConfigurationSystem>()
               .HasKey(gu => new { gu.Group, gu.Key });

            modelBuilder.Entity<ConfigurationSystemText>()
               .HasKey(gu => new { gu.Group, gu.Key, gu.Language });

            modelBuilder.Entity<PreviewConfigurationSystem>()
               .HasKey(gu => new { gu.Group, gu.Key, gu.PersonID });

            modelBuilder.Entity<PreviewConfigurationSystemText>()
               .HasKey(gu => new { gu.Group, gu.Key, gu.Language, gu.PersonID });

            modelBuilder.Entity<Models.Person>()
                .HasIndex(p => new { p.IsDelete, p.PersNo });

            modelBuilder.Entity<Models.Person>()
                .HasIndex(p => new { p.IsDelete, p.ACEPersonID });

            ConfigurationHelper.FillDefaultValue(modelBuilder);
        }

        public override int SaveChanges(bool acceptAllChangesOnSuccess)
        {
            if (this.SkipChange())
                return 1;
            else
                return base.SaveChanges(acceptAllChangesOnSuccess);
        }
        public override Task<int> SaveChangesAsync(bool acceptAllChangesOnSuccess, CancellationToken cancellationToken = default)
        {
            if (this.SkipChange())
                return Task.FromResult(1);
            else
                return base.SaveChangesAsync(acceptAllChangesOnSuccess, cancellationToken);
        }
        private bool SkipChange()
        {
            bool res = false;
            if (ScopeFactory == null)
                return false;
            using (var scope = ScopeFactory.CreateScope())
            {
                if (scope.ServiceProvider.GetRequiredService<IHttpContextAccessor>().HttpContext?.User?.Claims.FirstOrDefault(f => f.Type == "IsActivePreviewMode")?.Value == "1")
                {
                    foreach (var item in this.ChangeTracker.Entries())
                    {
                        if (item.State != EntityState.Unchanged && item.State != EntityState.Detached
                            && !(item.Entity is PreviewConfigurationSystem) && !(item.Entity is PreviewConfigurationSystemText))
                            res = true;
                    }
                    return res;
                }
            }
            return res;
        }
    }
}
