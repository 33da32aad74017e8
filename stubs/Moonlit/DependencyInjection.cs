/*
 * Stands in for the Moonlit framework, which no registry serves: the lifetime markers that src/
 * puts on its services.
 */
namespace Moonlit.DependencyInjection
{
    public interface ITransientDependency
    {
    }

    public interface IScopedDependency
    {
    }
}
