/*
 * Builds an EF Core context whose model setup, configuration and saves are extended by an ordered
 * list of behaviour objects. SysatoDbContextOptionsBuilder creates the behaviours and packs them
 * into a SysatoDbContextOptions together with the DbContextOptions, the configuration and the
 * context collections. The context copies that list once and, at each stage, calls every behaviour
 * in order before the base class.
 */
using Microsoft.EntityFrameworkCore;
using Moonlit.EntityFrameworkCore;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Sysato.EntityFramework;

public class SysatoDbContext : MoonlitDbContextBase
{
    /// <summary>
    /// This is a private copy taken at construction, so behaviours added to the options afterwards
    /// never reach this context.
    /// </summary>
    private System.Collections.Generic.List<SysatoDbContextBehavior> _behaviors;

    public SysatoDbContext(SysatoDbContextOptions opts) : base(opts.DbContextOptions, opts.ContextCollections)
    {
        _behaviors = opts.GetBehaviors().ToList();
    }

    /// <summary>
    /// EF Core's other async save overloads route here, so every behaviour hook runs before the
    /// base save. The hooks are awaited one at a time and get no cancellation token.
    /// </summary>
    public override async Task<int> SaveChangesAsync(bool acceptAllChangesOnSuccess, CancellationToken cancellationToken = default)
    {
        foreach (var item in _behaviors)
        {
            await item.SaveChangesAsync(this);
        }

        return await base.SaveChangesAsync(acceptAllChangesOnSuccess, cancellationToken);
    }

    public override int SaveChanges(bool acceptAllChangesOnSuccess)
    {
        // The synchronous save runs the same behaviours, in the same order.
        foreach (var item in _behaviors)
        {
            // Blocking on the async-only hook lets the synchronous path run it too; any exception
            // it throws surfaces before the base save starts.
            item.SaveChangesAsync(this).GetAwaiter().GetResult();
        }

        return base.SaveChanges(acceptAllChangesOnSuccess);
    }

    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        foreach (var item in _behaviors)
        {
            item.OnConfiguring(this, optionsBuilder);
        }

        base.OnConfiguring(optionsBuilder);
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        foreach (var item in _behaviors)
        {
            // Behaviours run in the order given to CreateOptions, so entity types that an earlier
            // behaviour adds, such as those from assemblies, are already in the model when a later
            // one, such as the row-version behaviour, scans it.
            item.OnModelCreating(modelBuilder);
        }

        base.OnModelCreating(modelBuilder);
    }
}

/// <summary>
/// Base class whose hooks do nothing; subclasses override only the stages they need.
/// </summary>
public class SysatoDbContextBehavior
{
    public virtual Task SaveChangesAsync(SysatoDbContext context)
    {
        return Task.CompletedTask;
    }

    public virtual void OnConfiguring(SysatoDbContext dbContext, DbContextOptionsBuilder optionsBuilder)
    {
    }

    public virtual void OnModelCreating(ModelBuilder modelBuilder)
    {
    }
}

/// <summary>
/// Carries the options, configuration, context collections and behaviours into a SysatoDbContext.
/// </summary>
public class SysatoDbContextOptions
{
    public IDbContextCollections ContextCollections { get; }

    public Microsoft.Extensions.Configuration.IConfiguration Configuration { get; }

    public DbContextOptions DbContextOptions { get; }


    private readonly System.Collections.Generic.List<SysatoDbContextBehavior> _sysatoDbContextBehaviors = [];

    /// <summary>
    /// Because this constructor is internal, code outside the assembly cannot build options
    /// directly; CreateOptions does it.
    /// </summary>
    internal SysatoDbContextOptions(DbContextOptions dbContextOptions, Microsoft.Extensions.Configuration.IConfiguration configuration, IDbContextCollections dbContextCollections)
    {
        ContextCollections = dbContextCollections;
        Configuration = configuration;
        DbContextOptions = dbContextOptions;
    }

    public void AddBehavior(SysatoDbContextBehavior behavior)
    {
        _sysatoDbContextBehaviors.Add(behavior);
    }

    public System.Collections.Generic.List<SysatoDbContextBehavior> GetBehaviors()
    {
        // Returns a copy, so callers cannot change the registered list through it.
        return _sysatoDbContextBehaviors.ToList();
    }
}

public class SysatoDbContextOptionsBuilder<TDbContext> : Moonlit.DependencyInjection.ITransientDependency where TDbContext : DbContext
{
    public IDbContextCollections ContextCollections { get; }

    public DbContextOptions<TDbContext> DbContextOptions { get; }

    public Microsoft.Extensions.Configuration.IConfiguration Configuration { get; }

    public SysatoDbContextOptionsBuilder(DbContextOptions<TDbContext> dbContextOptions, Microsoft.Extensions.Configuration.IConfiguration configuration, IDbContextCollections dbContextCollections)
    {
        ContextCollections = dbContextCollections;
        DbContextOptions = dbContextOptions;
        Configuration = configuration;
    }

    public SysatoDbContextOptions CreateOptions(bool addDbContextCollections, params SysatoDbContextBehavior[] behaviors)
    {
        var collections = this.ContextCollections;
        // When false, a new DbContextCollections is used instead of the injected one.
        if (addDbContextCollections == false)
        {
            collections = new DbContextCollections();
        }
        var r = new SysatoDbContextOptions(this.DbContextOptions, Configuration, collections);

        // The order here is the order in which every hook runs on the context.
        foreach (var item in behaviors)
        {
            r.AddBehavior(item);
        }

        return r;
    }

    /// <summary>
    /// 提供 IntRowVersion 时间戳统一设置
    /// </summary>
    /// <returns></returns>
    public SysatoDbContextBehavior IntRowVersion()
    {
        return new IntRowVersionBehavior();
    }

    /// <summary>
    /// Like the other helpers, this returns a new behaviour that takes effect only once it is
    /// passed to CreateOptions.
    /// </summary>
    public SysatoDbContextBehavior Domain(params System.Reflection.Assembly[] assemblies)
    {
        return new AssemblyBehavior(assemblies);
    }

    public SysatoDbContextBehavior UseMysql(string connectionStringName)
    {
        return new MySqlWorkBehavior(connectionStringName, Configuration);
    }
}
