/*
 * Tags any code element, possibly several times and without inheritance, with a format name given
 * directly or derived from a type through TypeAlias.GetTypeName.
 */
using Moonlit;
using System;
using System.Linq;

namespace Sysato.Formatting;

[AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
public sealed class FormatAttribute : Attribute
{
    public string FormatName { get; }

    public FormatAttribute(string formatName)
    {
        this.FormatName = formatName;
    }

    public FormatAttribute(Type formatType)
    {
        FormatName = TypeAlias.GetTypeName(formatType);
    }
}
