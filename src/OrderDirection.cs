/*
 * Sort direction with two values, ascending (Asc) and descending (Desc).
 */
namespace Sysato;

public enum OrderDirection
{
    Asc,
    Desc
}
