/*
 * Extension overloads on PropertyMapper that return a value or a fallback when the value is
 * missing, chosen by C# overload resolution on the value and default types. Null nullables and
 * null-or-empty strings take the default. Guid and enum inputs are converted directly. MapEnum is
 * a plain static helper, not an extension method.
 */
using System;

namespace Sysato.Utility
{
    public static class PropertyMapperUtility
    {
        /// <summary>
        /// Example: a null value with a default of 0 gives 0, and 7 gives 7.
        /// </summary>
        public static long Map(
                   this PropertyMapper propertyMapper,
                   long? value,
                   long defaultValue)
        {
            if (value == null)
            {
                return defaultValue;
            }

            return value.Value;
        }

        /// <summary>
        /// Both sides are nullable, so a null default passes through as null.
        /// </summary>
        public static long? Map(
               this PropertyMapper propertyMapper,
               long? value,
               long? defaultValue)
        {
            if (value == null)
            {
                return defaultValue;
            }

            return value.Value;
        }

        public static DateTime? Map(
               this PropertyMapper propertyMapper,
               DateTime? dt,
               DateTime? defaultValue)
        {
            if (dt == null)
            {
                return defaultValue;
            }

            return dt.Value;
        }

        /// <summary>
        /// Collapses a null date into a non-null default.
        /// </summary>
        public static DateTime Map(
                      this PropertyMapper propertyMapper,
                      DateTime? dt,
                      DateTime defaultValue)
        {
            if (dt == null)
            {
                return defaultValue;
            }

            return dt.Value;
        }

        /// <summary>
        /// Converts through the enum's numeric value, so a member of value 2 gives 2 and a null
        /// enum gives 0. A long-backed value outside the int range throws OverflowException.
        /// </summary>
        public static int? Map(
             this PropertyMapper propertyMapper,
             Enum value,
             int? defaultValue)
        {
            return Convert.ToInt32(value);
        }

        public static int Map(
            this PropertyMapper propertyMapper,
            Enum value,
            int defaultValue)
        {
            return Convert.ToInt32(value);
        }

        /// <summary>
        /// Casts any int to T even when no member has that value; for example, 99 becomes (T)99. A
        /// null value takes the default.
        /// </summary>
        public static T MapEnum<T>(int? value, T defaultValue) where T : Enum
        {
            if(value ==null)
            {
                return defaultValue;
            }

            return (T)Enum.ToObject(typeof(T), value.Value);
        }

        public static decimal Map(
              this PropertyMapper propertyMapper,
              decimal? value,
              decimal defaultValue)
        {
            if (value == null)
            {
                return defaultValue;
            }

            return value.Value;
        }

        /// <summary>
        /// Both sides are nullable, so a null default passes through as null.
        /// </summary>
        public static decimal? Map(
           this PropertyMapper propertyMapper,
           decimal? value,
           decimal? defaultValue)
        {
            if (value == null)
            {
                return defaultValue;
            }

            return value.Value;
        }

        /// <summary>
        /// Example: a null value with a default of -1 gives -1.
        /// </summary>
        public static int Map(
               this PropertyMapper propertyMapper,
               int? value,
               int defaultValue)
        {
            if (value == null)
            {
                return defaultValue;
            }

            return value.Value;
        }

        /// <summary>
        /// Always formats the Guid in the hyphenated 8-4-4-4-12 form.
        /// </summary>
        public static string Map(
              this PropertyMapper propertyMapper,
              Guid value,
              string defaultValue)
        {
            return value.ToString();
        }

        public static string Map(
               this PropertyMapper propertyMapper,
               string value,
               string defaultValue)
        {
            // An empty string counts as missing, but whitespace does not.
            if (string.IsNullOrEmpty(value))
            {
                return defaultValue;
            }

            return value;
        }

        /// <summary>
        /// Example: a null value with a default of false gives false.
        /// </summary>
        public static bool Map(
         this PropertyMapper propertyMapper,
         bool? value,
         bool defaultValue)
        {
            if (value == null)
            {
                return defaultValue;
            }

            return value.Value;
        }
    }
}
