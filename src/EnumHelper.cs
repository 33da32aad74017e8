/*
 * Turns an enum value into display text from DisplayAttribute names and caches each result
 * process-wide by type and value. For [Flags] enums, every declared member sharing a bit with the
 * value contributes, joined with commas. Otherwise, members with an equal numeric value are used.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using Moonlit.DependencyInjection;

namespace Sysato
{
    public class EnumHelper : ITransientDependency
    {
        /// <summary>
        /// The cache is static, so all transient instances share it, and entries are never evicted.
        /// </summary>
        private static ConcurrentDictionary<object, string> _value2DisplayTexts = new ConcurrentDictionary<object, string>();

        public string GetText(Enum value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            var modelType = value.GetType();

            var flagsAttr = modelType.GetCustomAttribute<FlagsAttribute>();
            // Null type?
            modelType = Nullable.GetUnderlyingType(modelType) ?? modelType;

            // The key looks like Ns.Color.Red. A flags combination prints as "Read, Write", so
            // each combination gets its own entry.
            var key = modelType.FullName + "." + value;
                return _value2DisplayTexts.GetOrAdd(key, (v) =>
                {
                    var texts = modelType
                    .GetFields()
                    .Where(x => x.IsStatic)
                    .ToList()
                    .Where(x =>
               {
                   var memberValue = x.GetValue(null);
                   if (flagsAttr != null)
                   {
                       // Example: with Read=1 and Write=2, the value 3 matches both. A zero-valued
                       // member never matches because its AND with the value is 0.
                       return ((Convert.ToInt64(memberValue) & Convert.ToInt64(value)) != 0);
                   }

                   return (Convert.ToInt64(memberValue) == Convert.ToInt64(value));
               }).ToList()
                    .Select(f =>
                    {
                        var attr = f.GetCustomAttribute<DisplayAttribute>(inherit: true);
                        if (attr == null)
                        {
                            // A member without DisplayAttribute contributes its own name.
                            return f.Name;
                        }
                        return attr.GetName();
                    });

                    return string.Join(",", texts);
                });
        }
    }
}
