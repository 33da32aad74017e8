/*
 * Empty transient type that the Map extension methods attach to.
 */
using Moonlit.DependencyInjection;

namespace Sysato
{
    public class PropertyMapper : ITransientDependency
    {
    }
}
