/*
 * Stands in for the Moonlit framework, which no registry serves: the DbContext base and the
 * context collections that src/EntityFramework passes to it.
 */
namespace Moonlit.EntityFrameworkCore
{
    public interface IDbContextCollections
    {
    }

    public class DbContextCollections : IDbContextCollections
    {
    }

    public abstract class MoonlitDbContextBase : Microsoft.EntityFrameworkCore.DbContext
    {
        protected MoonlitDbContextBase(Microsoft.EntityFrameworkCore.DbContextOptions options, IDbContextCollections collections) : base(options)
        {
        }
    }
}

namespace Microsoft.EntityFrameworkCore
{
    /// <summary>
    /// A plain stand-in: the framework's MySQL extras (such as its hilo table) are not rebuilt, so
    /// this returns the builder unchanged.
    /// </summary>
    public static class MoonlitMySqlExtensions
    {
        public static DbContextOptionsBuilder UseMySqlExtensions(this DbContextOptionsBuilder optionsBuilder, string tableName)
        {
            return optionsBuilder;
        }
    }
}
