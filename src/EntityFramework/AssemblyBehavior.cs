/*
 * Applies every IEntityTypeConfiguration implementation found in the given assemblies to the
 * context model, in array order, before the base hook runs.
 */
using Microsoft.EntityFrameworkCore;
using System.Reflection;

namespace Sysato.EntityFramework;

public class AssemblyBehavior : SysatoDbContextBehavior
{
    private readonly Assembly[] _assemblies;

    public AssemblyBehavior(Assembly[] assemblies)
    {
        _assemblies = assemblies;
    }

    public override void OnModelCreating(ModelBuilder modelBuilder)
    {
        foreach (var assembly in _assemblies)
        {
            modelBuilder.ApplyConfigurationsFromAssembly(assembly);
        }
        base.OnModelCreating(modelBuilder);
    }
}
