// Saves and updates a product through a SysatoDbContext on MariaDB, shows its name through
// EntityValueFormatter and prints an API reply as JSON.
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Moonlit.Domain;
using Moonlit.EntityFrameworkCore;
using Moonlit.Formatting;
using Sysato;
using Sysato.Api;
using Sysato.EntityFramework;
using Sysato.ValueFormatters;
using System.Text.Json;

// Registers the context, its options builder, the finder, the cache, logging and the formatter.
// DataTests builds its provider with the same set of registrations.
var services = new ServiceCollection();
// The connection string is stored under ConnectionStrings:shop, which is the name ShopContext
// passes to UseMysql. When the environment variable is set, it replaces the built-in default.
services.AddSingleton<IConfiguration>(new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
{
    ["ConnectionStrings:shop"] = Environment.GetEnvironmentVariable("SYSATO_EXAMPLE_MYSQL") ?? "Server=localhost;Database=sysato_example;User=sysato;Password=sysato",
}).Build());
services.AddDbContext<ShopContext>();
// EntityFinderHelper resolves a plain DbContext, so that service has to map to ShopContext. Within
// one scope, both service types give the same instance.
services.AddScoped<DbContext>(sp => sp.GetRequiredService<ShopContext>());
// The open generic registration lets the container build
// SysatoDbContextOptionsBuilder<ShopContext> for the ShopContext constructor.
services.AddTransient(typeof(SysatoDbContextOptionsBuilder<>));
services.AddSingleton<IDbContextCollections, DbContextCollections>();
services.AddTransient(typeof(EntityFinderHelper<>));
services.AddDistributedMemoryCache();
services.AddLogging();
services.AddTransient<EntityValueFormatter>();

using var scope = services.BuildServiceProvider().CreateScope();
var db = scope.ServiceProvider.GetRequiredService<ShopContext>();
// EnsureCreated builds the schema from the model only when the database does not exist yet. It
// does not update an existing schema.
db.Database.EnsureCreated();

var product = new Product { Name = "Tea" };
db.Add(product);
await db.SaveChangesAsync();
product.Name = "Green tea";
// The second save runs the behaviours again. For the same setup, DataTests expects RowVersion to
// rise by one per save, so a new product prints 2 here.
await db.SaveChangesAsync();
Console.WriteLine($"Product {product.Id} saved and updated, RowVersion {product.RowVersion}");

var formatter = scope.ServiceProvider.GetRequiredService<EntityValueFormatter>();
formatter.EntityType = typeof(Product).FullName;
formatter.EntityKeyType = "System.Int32";
// The key goes in as text, and EntityKeyType tells the formatter to treat it as an Int32.
var name = formatter.Format(new FormattingContext { Value = product.Id.ToString(), ServiceProvider = scope.ServiceProvider });
Console.WriteLine($"Key {product.Id} shown as: {name}");

Console.WriteLine(JsonSerializer.Serialize(ApiResultData.Success("trace-1", new { product.Id, name })));

/// <summary>
/// Product implements IRowVersion, which gives the IntRowVersion behaviour a RowVersion to
/// maintain.
/// </summary>
public class Product : IRowVersion
{
    public int Id { get; set; }

    public string Name { get; set; }

    public int RowVersion { get; set; }

    /// <summary>
    /// The formatter shows an entity as this Name, as DataTests checks for Customer.
    /// </summary>
    public override string ToString() => Name;
}

public class ProductConfiguration : IEntityTypeConfiguration<Product>
{
    public void Configure(EntityTypeBuilder<Product> builder) => builder.ToTable("products");
}

public class ShopContext : SysatoDbContext
{
    /// <summary>
    /// The behaviours run in the order given: Domain, then IntRowVersion, then UseMysql. Passing
    /// true keeps the injected IDbContextCollections instead of a new empty one.
    /// </summary>
    public ShopContext(SysatoDbContextOptionsBuilder<ShopContext> builder)
        : base(builder.CreateOptions(true, builder.Domain(typeof(ShopContext).Assembly), builder.IntRowVersion(), builder.UseMysql("shop")))
    {
    }
}
