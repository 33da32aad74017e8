/*
 * Finds the element type of a collection type. It returns null for string and for types without a
 * generic IEnumerable interface.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Sysato
{
    public static class EnumerableUtility
    {
        public static Type TrimFromEnumerable(this Type type)
        {
            if (type == typeof(string))
            {
                return null;
            }
            else if (type.IsArray)
            {
                return type.GetElementType();
            }

            // When several IEnumerable<T> interfaces are implemented, the first one reflection
            // returns wins. Example: List<int> gives int, while a type with only non-generic
            // IEnumerable gives null.
            foreach (var interfaceType in type.GetTypeInfo().GetInterfaces().Where(x => x.GetTypeInfo().IsGenericType))
            {
                if (interfaceType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IEnumerable<>))
                {
                    return interfaceType.GetGenericArguments()[0];
                }
            }

            return null;
        }
    }
}
