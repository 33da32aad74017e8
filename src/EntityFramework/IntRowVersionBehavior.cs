/*
 * Gives entities that implement IRowVersion an integer optimistic-concurrency counter. The model
 * marks RowVersion as a concurrency token, and each save adds one to it on every added or modified
 * entry.
 */
using Microsoft.EntityFrameworkCore;
using Moonlit.Domain;
using System.Linq;

namespace Sysato.EntityFramework;

public class IntRowVersionBehavior : SysatoDbContextBehavior
{
    public override async Task SaveChangesAsync(SysatoDbContext context)
    {
        var concurrencyEntries = context.ChangeTracker.Entries()
            .Where(x => x.State is EntityState.Added or EntityState.Modified && x.Entity is IRowVersion)
            .ToList();

        // 增加并发时间戳字段
        foreach (var entity in concurrencyEntries)
        {
            if (entity.Entity is IRowVersion rv)
            {
                // Example: an entity loaded at 3 is written as 4 while EF filters the update on
                // the original 3, so a row already moved to 4 by another save matches nothing and
                // EF throws DbUpdateConcurrencyException.
                rv.RowVersion++;
            }
        }
    }

    public override void OnModelCreating(ModelBuilder modelBuilder)
    {
        var concurrencyEntityTypes = modelBuilder.Model.GetEntityTypes()
                .Where(x => typeof(IRowVersion).IsAssignableFrom(x.ClrType));

        foreach (var entityType in concurrencyEntityTypes)
        {
            // Every matching type needs a mapped RowVersion property; otherwise FindProperty
            // returns null and this line throws.
            entityType.FindProperty(nameof(IRowVersion.RowVersion))!.IsConcurrencyToken = true;
        }

        base.OnModelCreating(modelBuilder);
    }
}
