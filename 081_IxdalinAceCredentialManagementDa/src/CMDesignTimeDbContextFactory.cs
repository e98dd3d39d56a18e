/*
 * Gives Entity Framework design-time tooling a CMContext on SQL Server, using the
 * DefaultConnection string from appsettings.json in the working directory.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using Microsoft.Extensions.Configuration;
using System.IO;

namespace Ixdalin.Ace.CredentialManagement.Data
{
    public class CMDesignTimeDbContextFactory : IDesignTimeDbContextFactory<CMContext>
    {
        public CMContext CreateDbContext(string[] args)
        {
            var optionsBuilder = new DbContextOptionsBuilder<CMContext>();

            var configurationBuilder = new ConfigurationBuilder();

            configurationBuilder.SetBasePath(Directory.GetCurrentDirectory());
            // The file is not optional, so if it is missing, Build throws instead of yielding an
            // empty connection string.
            configurationBuilder.AddJsonFile("appsettings.json");

            var config = configurationBuilder.Build();

            var connectionString = config.GetConnectionString("DefaultConnection");
            optionsBuilder.UseSqlServer(connectionString);

            return new CMContext(optionsBuilder.Options);
        }
    }
}
