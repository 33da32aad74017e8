/*
 * Typed builder that picks a property by lambda, returning its description builder.
 */
using System;
using System.Linq.Expressions;

namespace Sysato.TypeDescription
{
    public interface ITypeDescriptorBuilder<T> : ITypeDescriptorBuilder
    {
        IPropertyDescriptionBuilder Property(Expression<Func<T, object>> getter);
    }
}
