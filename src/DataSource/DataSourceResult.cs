/*
 * Result pairing an untyped items payload with a string timestamp.
 */
namespace Sysato.DataSource
{
    public class DataSourceResult
    {
        public object Items { get; set; }

        public string Timestamp { get; set; }
    }
}
