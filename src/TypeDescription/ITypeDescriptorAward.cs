/*
 * Lets an object contribute to a property's description, given its PropertyInfo.
 */
using System.Reflection;

namespace Sysato.TypeDescription
{
    public interface ITypeDescriptorAward
    {
        void Award(PropertyInfo propertyInfo, IPropertyDescriptionBuilder propertyDescriptionBuilder);
    }
}
