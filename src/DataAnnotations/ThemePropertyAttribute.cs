/*
 * Parameterless marker attribute that may be applied only to properties.
 */
using System;

namespace Sysato.DataAnnotations
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ThemePropertyAttribute : Attribute
    {
        public ThemePropertyAttribute()
        {
        }
    }
}
