/*
 * Pairs an id of any type with a text string in a positional record.
 */
using System.Diagnostics.CodeAnalysis;

namespace Sysato.SelectOptions
{
    /// <summary>
    /// Two instances are equal when both id and text are equal.
    /// </summary>
    public record DataOptionDto(object id, string text);
}
