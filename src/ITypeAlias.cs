/*
 * Declares conversion between alias names and types, in both directions.
 */
using System;

namespace Sysato
{
    public interface ITypeAlias
    {
        Type GetType(string name);
        string GetTypeName(Type type);
    }
}
