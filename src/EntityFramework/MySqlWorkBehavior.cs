/*
 * Sets up an EF Core context for MySQL: lazy-loading proxies, a named connection string read from
 * configuration, detailed errors and the extensions' hilo generator, then the base behavior's own
 * configuring.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;

namespace Sysato.EntityFramework
{
    public class MySqlWorkBehavior : SysatoDbContextBehavior
    {
        string connectionStringName;

        IConfiguration configuration;

        public MySqlWorkBehavior(string connectionStringName, IConfiguration configuration)
        {
            this.connectionStringName = connectionStringName;
            this.configuration = configuration;
        }

        public override void OnConfiguring(SysatoDbContext sysatoDbContext, DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseLazyLoadingProxies(true);

            // Read each time the context configures, so a changed configuration value takes effect
            // on the next context.
            var connectionString = configuration.GetConnectionString(connectionStringName);

            // Passes a fixed server version, so no connection is opened to detect it.
            optionsBuilder.UseMySql(connectionString, new MySqlServerVersion(MySqlServerVersion.LatestSupportedServerVersion)).EnableDetailedErrors(true);

            optionsBuilder.UseMySqlExtensions("hilo_generator");
            base.OnConfiguring(sysatoDbContext, optionsBuilder);
        }
    }
}
