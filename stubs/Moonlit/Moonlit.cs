/*
 * Stands in for the Moonlit framework, which no registry serves: the clock, the exceptions and the
 * type aliases that src/ calls.
 */
using System.Reflection;

namespace Moonlit
{
    public static class SystemClock
    {
        public static DateTime Now => DateTime.Now;
    }

    public class MoonlitValidationException : Exception
    {
        public MoonlitValidationException(string message) : base(message)
        {
        }
    }

    public class MoonlitFaultException : Exception
    {
        public MoonlitFaultException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TypeAliasAttribute : Attribute
    {
        public string Name { get; }

        public TypeAliasAttribute(string name)
        {
            Name = name;
        }
    }

    public static class TypeAlias
    {
        /// <summary>
        /// The alias the type carries, else its full name.
        /// </summary>
        public static string GetTypeName(Type type)
        {
            return type.GetCustomAttribute<TypeAliasAttribute>()?.Name ?? type.FullName;
        }

        /// <summary>
        /// The type with that alias or full name among the loaded assemblies; an unknown name throws.
        /// </summary>
        public static Type GetType(string name)
        {
            var type = Type.GetType(name);
            if (type != null)
            {
                return type;
            }

            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(x => !x.IsDynamic))
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(x => x != null).ToArray();
                }

                type = types.FirstOrDefault(x => x.FullName == name || x.GetCustomAttribute<TypeAliasAttribute>()?.Name == name);
                if (type != null)
                {
                    return type;
                }
            }

            throw new TypeLoadException($"No type is named or aliased '{name}'");
        }
    }
}
