/*
 * Stands in for the Moonlit framework, which no registry serves: the keyed object of GuidUtility.
 */
namespace Moonlit.Data
{
    public interface IKeyObject<TKey>
    {
        TKey Id { get; }
    }
}
