/*
 * Returns the TypeDescriptor for a given runtime Type.
 */
using System;

namespace Sysato.TypeDescription
{
    public interface ITypeDescriptorProvider
    {
        TypeDescriptor GetTypeDescriptor(Type targetType);
    }
}
