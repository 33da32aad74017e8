/*
 * Property attribute that, when awarded, registers an enumeration formatter on the property's
 * description builder for the type given to its constructor.
 */
using System;
using System.Reflection;
using Sysato.TypeDescription;

namespace Sysato.Formatting
{
    [AttributeUsage(AttributeTargets.Property)]
    public class EnumerationFormatAttribute : Attribute, ITypeDescriptorAward
    {
        /// <summary>
        /// Type passed to AddEnumerationFormatter on each Award call.
        /// </summary>
        private readonly Type _type;

        public EnumerationFormatAttribute(Type type)
        {
            _type = type;
        }

        public void Award(PropertyInfo propertyInfo, IPropertyDescriptionBuilder propertyDescriptionBuilder)
        {
            propertyDescriptionBuilder.AddEnumerationFormatter(_type);
        }
    }
}
