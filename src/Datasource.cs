/*
 * Data sources return an object for a string argument; table sources also report their element
 * type.
 */
namespace Sysato;

public interface IDataSource : Moonlit.DependencyInjection.ITransientDependency
{
    object Get(string args);
}

public interface ITableDataSource : IDataSource, Moonlit.DependencyInjection.ITransientDependency
{
    Type ElementType { get; }
}
