/*
 * Stands in for the Moonlit framework, which no registry serves: the row version and the
 * Enumeration base that src/ calls.
 */
using System.Reflection;

namespace Moonlit.Domain
{
    public interface IRowVersion
    {
        int RowVersion { get; set; }
    }

    /// <summary>
    /// A class-based enum: each value is a public static field of the subclass.
    /// </summary>
    public abstract class Enumeration
    {
        protected Enumeration(int value, string name)
        {
            Value = value;
            Name = name;
        }

        public int Value { get; }

        public string Name { get; }

        public static T FromValue<T>(int value) where T : Enumeration
        {
            return typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Select(x => x.GetValue(null))
                .OfType<T>()
                .FirstOrDefault(x => x.Value == value)
                ?? throw new InvalidOperationException($"{value} is no value of {typeof(T).Name}");
        }
    }
}
