/*
 * Gathers the assemblies listed by each injected IDbContextConfiguration into one flat array.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Moonlit.DependencyInjection;

namespace Sysato
{
    public class DbContextConfiguration : IScopedDependency
    {
        private readonly IEnumerable<IDbContextConfiguration> _dbContextConfigurations;

        public DbContextConfiguration(IEnumerable<IDbContextConfiguration> dbContextConfigurations)
        {
            _dbContextConfigurations = dbContextConfigurations;
        }

        public Assembly[] ConfigurationAssemblies()
        {
            // Keeps enumeration order and any duplicates across implementations, and gives an
            // empty array when none are injected; the sequence is enumerated again on each call.
            return _dbContextConfigurations.SelectMany(x => x.ConfigurationAssemblies).ToArray();
        }
    }

    public interface IDbContextConfiguration : IScopedDependency
    {
        Assembly[] ConfigurationAssemblies { get; }
    }
}
