/*
 * Provider contract returning a DataSourceResult synchronously, with no arguments.
 */
namespace Sysato.DataSource
{
    public interface IDataSourceProvider
    {
        DataSourceResult GetDataSource();
    }
}
