/*
 * Contract that maps one object value to another through GetValue.
 */
namespace Sysato.JsonReaders
{
    public interface IJsonReader
    {
        object GetValue(object value);
    }
}
