/*
 * Integration tests against a MySQL-compatible database through TestDbContext, which is built the
 * same way as an application context. They check the row-version counter, optimistic concurrency,
 * sensitive-data logging, the joining of configuration assemblies and the cached entity-name
 * formatter. One provider is shared by all tests, and its database is dropped and recreated when
 * that provider is first built. Because the tests share rows in one database, each test works only
 * on rows it saved itself.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Moonlit;
using Moonlit.Domain;
using Moonlit.EntityFrameworkCore;
using Moonlit.Formatting;
using Sysato.EntityFramework;
using Sysato.ValueFormatters;
using System.Reflection;
using Xunit;

namespace Sysato.Tests;

/// <summary>
/// The alias lets the formatter tests name this entity "TestCustomer" instead of its full name.
/// TypeAlias.GetType finds the alias by scanning the loaded assemblies.
/// </summary>
[TypeAlias("TestCustomer")]
public class Customer : IRowVersion
{
    public int Id { get; set; }

    public string Name { get; set; }

    public int RowVersion { get; set; }

    public override string ToString() => Name;
}

public class CustomerConfiguration : IEntityTypeConfiguration<Customer>
{
    /// <summary>
    /// Picked up through Domain(assembly); RowVersionCountsEverySave checks that the resulting
    /// table name is test_customers.
    /// </summary>
    public void Configure(EntityTypeBuilder<Customer> builder) => builder.ToTable("test_customers");
}

public class TestDbContext : SysatoDbContext
{
    public TestDbContext(SysatoDbContextOptionsBuilder<TestDbContext> builder)
        : base(builder.CreateOptions(true, builder.Domain(typeof(TestDbContext).Assembly), builder.IntRowVersion(), builder.UseMysql("test")))
    {
    }
}

public class DataTests
{
    /// <summary>
    /// Static, so the database is reset once for the class rather than once per test.
    /// </summary>
    private static readonly ServiceProvider Provider = CreateProvider();

    private static ServiceProvider CreateProvider()
    {
        var services = new ServiceCollection();
        services.AddSingleton<IConfiguration>(new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
        {
            ["ConnectionStrings:test"] = Environment.GetEnvironmentVariable("SYSATO_MYSQL") ?? "Server=localhost;Database=sysato_test;User=sysato;Password=sysato",
        }).Build());
        services.AddDbContext<TestDbContext>();
        // EntityFinderHelper resolves a plain DbContext, so that service has to map to
        // TestDbContext.
        services.AddScoped<DbContext>(sp => sp.GetRequiredService<TestDbContext>());
        services.AddTransient(typeof(SysatoDbContextOptionsBuilder<>));
        services.AddSingleton<IDbContextCollections, DbContextCollections>();
        services.AddTransient(typeof(EntityFinderHelper<>));
        services.AddDistributedMemoryCache();
        services.AddLogging();
        services.AddTransient<EntityValueFormatter>();
        var provider = services.BuildServiceProvider();

        using var scope = provider.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<TestDbContext>();
        // EnsureDeleted before EnsureCreated ensures each run starts with empty tables and a
        // schema built from the current model.
        db.Database.EnsureDeleted();
        db.Database.EnsureCreated();
        return provider;
    }

    /// <summary>
    /// Saves in its own scope, which is disposed on return. Callers use the returned entity only
    /// for its Id.
    /// </summary>
    private static async Task<Customer> Save(string name)
    {
        using var scope = Provider.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<TestDbContext>();
        var customer = new Customer { Name = name };
        db.Add(customer);
        await db.SaveChangesAsync();
        return customer;
    }

    [Fact]
    public async Task RowVersionCountsEverySave()
    {
        using var scope = Provider.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<TestDbContext>();
        var customer = new Customer { Name = "Ann" };
        db.Add(customer);
        await db.SaveChangesAsync();
        // The insert sets RowVersion to 1, and each later save adds one.
        Assert.Equal(1, customer.RowVersion);

        customer.Name = "Anna";
        await db.SaveChangesAsync();
        Assert.Equal(2, customer.RowVersion);

        customer.Name = "Anne";
        // The synchronous SaveChanges runs the same behaviours, so the count goes from 2 to 3.
        db.SaveChanges();
        Assert.Equal(3, customer.RowVersion);
        Assert.Equal("test_customers", db.Model.FindEntityType(typeof(Customer))!.GetTableName());
    }

    [Fact]
    public void ParameterValuesStayOutOfTheLogs()
    {
        using var scope = Provider.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<TestDbContext>();
        // Sensitive-data logging must stay off, so parameter values are not written to EF Core
        // logs.
        Assert.False(db.GetService<IDbContextOptions>().FindExtension<CoreOptionsExtension>()!.IsSensitiveDataLoggingEnabled);
    }

    [Fact]
    public async Task ConcurrentUpdateOfTheSameRowThrows()
    {
        var saved = await Save("Bob");
        using var scope1 = Provider.CreateScope();
        using var scope2 = Provider.CreateScope();
        var db1 = scope1.ServiceProvider.GetRequiredService<TestDbContext>();
        var db2 = scope2.ServiceProvider.GetRequiredService<TestDbContext>();
        var first = await db1.Set<Customer>().SingleAsync(x => x.Id == saved.Id);
        // Both contexts read the row at the same RowVersion. After db1's save changes that
        // version, db2's save is expected to fail instead of overwriting "Bobby".
        var second = await db2.Set<Customer>().SingleAsync(x => x.Id == saved.Id);

        first.Name = "Bobby";
        await db1.SaveChangesAsync();
        second.Name = "Robert";
        await Assert.ThrowsAsync<DbUpdateConcurrencyException>(() => db2.SaveChangesAsync());
    }

    /// <summary>
    /// The primary constructor exposes the given assemblies unchanged.
    /// </summary>
    private class AssemblyConfiguration(params Assembly[] assemblies) : IDbContextConfiguration
    {
        public Assembly[] ConfigurationAssemblies => assemblies;
    }

    [Fact]
    public void ConfigurationAssembliesConcatenatesEveryConfiguration()
    {
        var a = typeof(DataTests).Assembly;
        var b = typeof(SysatoDbContext).Assembly;
        var configuration = new DbContextConfiguration([new AssemblyConfiguration(a), new AssemblyConfiguration(b, a)]);
        // Order and duplicates are kept: configurations giving [a] and [b, a] produce [a, b, a].
        // No configurations produce an empty result.
        Assert.Equal([a, b, a], configuration.ConfigurationAssemblies());
        Assert.Empty(new DbContextConfiguration([]).ConfigurationAssemblies());
    }

    /// <summary>
    /// The formatter is registered as transient, so each call gets a fresh instance and the
    /// properties set here do not carry over.
    /// </summary>
    private static string Format(IServiceProvider sp, string entityType, object value)
    {
        var formatter = sp.GetRequiredService<EntityValueFormatter>();
        formatter.EntityType = entityType;
        formatter.EntityKeyType = "System.Int32";
        return formatter.Format(new FormattingContext { Value = value, ServiceProvider = sp });
    }

    [Fact]
    public async Task EntityValueFormatterShowsTheCachedName()
    {
        var saved = await Save("Carol");
        using var scope = Provider.CreateScope();
        var sp = scope.ServiceProvider;
        var cache = sp.GetRequiredService<IDistributedCache>();

        Assert.Equal("Carol", Format(sp, "TestCustomer", saved.Id.ToString()));
        // The cache key uses the full type name even though the lookup used the alias.
        Assert.Equal("Carol", cache.GetString($"{typeof(Customer).FullName}:name:{saved.Id}"));
        var db = sp.GetRequiredService<TestDbContext>();
        db.Remove(db.Find<Customer>(saved.Id)!);
        await db.SaveChangesAsync();
        // After the row is deleted, the name still comes back from the cache.
        Assert.Equal("Carol", Format(sp, "TestCustomer", saved.Id.ToString()));

        // An id with no row gives an empty string and caches the "___unknow" marker for that key.
        Assert.Equal("", Format(sp, "TestCustomer", "999999"));
        Assert.Equal("___unknow", cache.GetString($"{typeof(Customer).FullName}:name:999999"));

        // A type name that is neither a full name nor an alias is expected to raise
        // MoonlitFaultException.
        Assert.Throws<MoonlitFaultException>(() => Format(sp, "NoSuchEntity", "1"));
    }
}
