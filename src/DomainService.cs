/*
 * Empty, stateless service type registered with a transient lifetime.
 */
using Moonlit.DependencyInjection;

namespace Sysato
{
    public class DomainService : ITransientDependency
    {
    }
}
