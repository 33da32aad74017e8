using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Moonlit.DependencyInjection;
using System;

namespace Sysato;

/// <summary>
/// Finds a TEntity by its key in the DbContext resolved from the given provider; null when no row
/// has that key.
/// </summary>
public class EntityFinderHelper<TEntity> : IEntityFinderHelper, ITransientDependency where TEntity : class
{
    public object Get(object key, IServiceProvider sp)
    {
        return sp.GetRequiredService<DbContext>().Find<TEntity>(key);
    }
}
