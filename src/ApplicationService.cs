/*
 * Stateless service registered as transient; its constructor does no work.
 */
using Moonlit.DependencyInjection;

namespace Sysato
{
    public class ApplicationService : IApplicationService, ITransientDependency
    {
        public ApplicationService()
        {
        }
    }
}
