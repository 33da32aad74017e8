/*
 * Abstract base whose subclasses each supply a DataSourceResult through one parameterless call.
 */
using Moonlit.DependencyInjection;

namespace Sysato.DataSource;

public abstract class DataSourceProvider : ITransientDependency
{
	/// <summary>
	/// Each subclass decides how the result is built.
	/// </summary>
	public abstract DataSourceResult GetDataSource();
}
