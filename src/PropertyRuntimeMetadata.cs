/*
 * Describes one property at runtime: its name, formatter, reflection handle and array flags.
 */
using System.Reflection;

namespace Sysato
{
    public class PropertyRuntimeMetadata
    {
        public string Name { get; set; }

        public PropertyRuntimeMetadataFormatter Formatter { get; set; }

        public PropertyInfo PropertyInfo { get; set; }

        public bool IsArrayDecorateRequired { get; set; }

        public bool IsArray { get; set; }

        /// <summary>
        /// PropertyInfo must be set first, and each call reads the value through reflection.
        /// </summary>
        public object PropertyGetter(object item)
        {
            return PropertyInfo.GetValue(item);
        }
    }
    
}
